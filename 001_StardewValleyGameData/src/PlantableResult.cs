namespace StardewValley.GameData;

/// <summary>Indicates if a tile can be planted based on a spot or object.</summary>
public enum PlantableResult
{
    /// <summary>Indicates that the default behavior will be used to determine if a tile can be planted on.</summary>
    Default,

    /// <summary>Indicates that a tile with a spot or object has been determined that it CAN be planted on.</summary>
    Allow,

    /// <summary>Indicates that a tile with a spot or object has been determined that it CANNOT be planted on.</summary>
    Deny

}
