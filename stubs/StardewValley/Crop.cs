// Stand-in for the game's Crop class: what a planted crop yields.
namespace StardewValley
{
    public class Crop
    {
        public int indexOfHarvest;
    }
}
