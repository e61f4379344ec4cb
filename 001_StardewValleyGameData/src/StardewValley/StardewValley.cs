namespace StardewValley;

/// <summary>The villager genders.</summary>
public enum Gender
{
    /// <summary>A male villager.</summary>
    Male = 0,

    /// <summary>A female villager.</summary>
    Female = 1,

    /// <summary>A gender-less or non-binary villager.</summary>
    Undefined = 2,
}


/// <summary>The in-game season.</summary>
public enum Season
{
    /// <summary>
    /// Implicit values run 0 to 3 in this order, so reordering changes each season's number.
    /// </summary>
    Spring,
    Summer,
    Fall,
    Winter
}
