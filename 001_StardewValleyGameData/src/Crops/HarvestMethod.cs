namespace StardewValley.GameData.Crops;

/// <summary>Available methods by which crops can be harvested.</summary>
public enum HarvestMethod
{
    /// <summary>Harvest by simply picking the crop.</summary>
    Grab,

    /// <summary>Harvest by using a scythe.</summary>
    Scythe,
}
