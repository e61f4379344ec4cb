// Stand-in for the game's GameLocation class: a named map with its terrain features by tile.
using Microsoft.Xna.Framework;
using StardewValley.TerrainFeatures;

namespace StardewValley
{
    public class GameLocation
    {
        public string name;
        public Dictionary<Vector2, TerrainFeature> terrainFeatures = new();

        public GameLocation(string name)
        {
            this.name = name;
        }
    }
}
