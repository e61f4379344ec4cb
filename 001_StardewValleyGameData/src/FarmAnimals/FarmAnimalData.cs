namespace StardewValley.GameData.FarmAnimals;

/// <summary>The gender of a farm animal when it's purchased.</summary>
public enum FarmAnimalGender
{
    /// <summary>Always female.</summary>
    Female,

    /// <summary>Always male.</summary>
    Male,

    /// <summary>Randomly male or female.</summary>
    MaleOrFemale
}

/// <summary>How a mature animal defaults to producing items.</summary>
public enum FarmAnimalHarvestType
{
    /// <summary>The animal drops its produce overnight.</summary>
    DropOvernight,

    /// <summary>Some tool usage is required to harvest the animal's produce.</summary>
    HarvestWithTool,

    /// <summary>The animal digs up its produce.</summary>
    DigUp
}
