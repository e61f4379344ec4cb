namespace StardewValley.GameData.WildTrees;

/// <summary>The growth stage of a wild tree.</summary>
public enum WildTreeGrowthStage
{
    /// <summary>The seed has recently been planted.</summary>
    Seed = 0,

    /// <summary>It's finished sprouting but not yet a full-grown tree.</summary>
    Sprout = 1,

    /// <summary>It's still a sapling.</summary>
    Sapling = 2,

    /// <summary>It's a bush.</summary>
    Bush = 3,

    /// <summary>It's a full-grown tree.</summary>
    Tree = 5
}
