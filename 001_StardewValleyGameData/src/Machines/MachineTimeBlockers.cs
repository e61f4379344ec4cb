namespace StardewValley.GameData.Machines;

/// <summary>Available time blockers that may prevent a machine from processing.</summary>
public enum MachineTimeBlockers
{
    /// <summary>Depends on whether the machine is outside.</summary>
    Outside,

    /// <summary>Depends on whether the machine is inside.</summary>
    Inside,

    /// <summary>Depends on whether it's spring.</summary>
    Spring,

    /// <summary>Depends on whether it's summer.</summary>
    Summer,

    /// <summary>Depends on whether it's fall.</summary>
    Fall,

    /// <summary>Depends on whether it's winter.</summary>
    Winter,

    /// <summary>Depends on whether it's sunny.</summary>
    Sun,

    /// <summary>Depends on whether it's raining.</summary>
    Rain,

    /// <summary>Applies at any time.</summary>
    Always,
}
