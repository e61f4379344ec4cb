// Stand-in for the game's terrain feature classes: tilled dirt with its crop, fruit trees and trees.
namespace StardewValley.TerrainFeatures
{
    public class TerrainFeature
    {
    }

    public class HoeDirt : TerrainFeature
    {
        public Crop? crop;
    }

    public class FruitTree : TerrainFeature
    {
        public int indexOfFruit;
    }

    public class Tree : TerrainFeature
    {
        public const int bushyTree = 1;
        public const int leafyTree = 2;
        public const int pineTree = 3;
        public const int palmTree = 6;
        public const int mushroomTree = 7;

        public int treeType;
    }
}
