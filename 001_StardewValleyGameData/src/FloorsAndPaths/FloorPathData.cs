namespace StardewValley.GameData.FloorsAndPaths;

/// <summary>The connection rule for a floor tile.</summary>
public enum FloorPathConnectType
{
    /// <summary>Use the default connection rules.</summary>
    Default,

    /// <summary>Connect to paths.</summary>
    Path,

    /// <summary>Use corner-decorated variants.</summary>
    CornerDecorated,

    /// <summary>Use a random variant.</summary>
    Random,
}

/// <summary>Defines the shadow drawn on floor tiles.</summary>
public enum FloorPathShadowType
{
    /// <summary>Don't draw a shadow at all.</summary>
    None,

    /// <summary>Draw a square shadow.</summary>
    Square,

    /// <summary>Draw a contoured shadow.</summary>
    Contoured
}
