// Example for 001: reads and parses the game's data enums as a data file would name them.
using System;
using StardewValley;
using StardewValley.GameData.Crops;
using StardewValley.GameData.SpecialOrders;

foreach (Season season in Enum.GetValues<Season>())
    Console.WriteLine($"Season {season} = {(int)season}");
HarvestMethod method = Enum.Parse<HarvestMethod>("Scythe");
Console.WriteLine($"Harvest method from data: {method}");
Console.WriteLine($"Quest duration 3 is {(QuestDuration)3}");
