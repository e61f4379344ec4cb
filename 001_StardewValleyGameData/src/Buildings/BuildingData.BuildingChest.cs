namespace StardewValley.GameData.Buildings;

/// <summary>Indicates how a building chest is accessed.</summary>
public enum BuildingChestType
{
    /// <summary>A normal chest the player can put items into and take items from.</summary>
    Chest,

    /// <summary>A special chest from which the player can collect items.</summary>
    Collect,

    /// <summary>A special chest into which the player can load items.</summary>
    Load
}
