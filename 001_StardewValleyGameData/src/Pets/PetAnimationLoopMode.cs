namespace StardewValley.GameData.Pets;

/// <summary>The loop mode for animation frames.</summary>
public enum PetAnimationLoopMode
{
    /// <summary>No loop.</summary>
    None,

    /// <summary>Loop.</summary>
    Loop,

    /// <summary>Hold the last frame.</summary>
    Hold
}
