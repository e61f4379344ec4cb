namespace StardewValley.GameData;

/// <summary>A context in which a music track can play.</summary>
public enum MusicContext
{
    /// <summary>A music track in the current location.</summary>
    Default,

    /// <summary>A music track in a sub-location.</summary>
    SubLocation,

    /// <summary>The player's active music.</summary>
    MusicPlayer,

    /// <summary>Music in an event in the current location.</summary>
    Event,

    /// <summary>Music in a mini-game.</summary>
    MiniGame,

    /// <summary>Music that should play even in split-screen mode, when the other music contexts are disabled.</summary>
    ImportantSplitScreenMusic,

    /// <summary>The number of music contexts in the game.</summary>
    MAX
}
