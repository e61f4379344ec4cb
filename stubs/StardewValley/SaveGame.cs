// Stand-in for the game's SaveGame class: a save is a JSON file saves folder/NAME/NAME holding each
// location's terrain features by tile, e.g. {"Farm":[{"x":10,"y":12,"type":"HoeDirt","index":24}]}.
// The index is the crop's harvest item (-1: no crop), the fruit tree's fruit item, or the tree type.
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using StardewValley.TerrainFeatures;

namespace StardewValley
{
    public class SaveGame
    {
        /// <summary>Raised after a new game's first save is written, once the game is in playing mode.</summary>
        public static event Action? NewSaveCreated;

        internal sealed class Feature
        {
            public int x;
            public int y;
            public string type = "";
            public int index;
        }

        /// <summary>Writes the current game's locations as save NAME and returns the file's path.</summary>
        public static string Save(string name)
        {
            Dictionary<string, List<Feature>> data = new();
            foreach (GameLocation location in Game1.locations)
            {
                List<Feature> features = new();
                foreach (KeyValuePair<Vector2, TerrainFeature> pair in location.terrainFeatures)
                    features.Add(new Feature
                    {
                        x = (int)pair.Key.X,
                        y = (int)pair.Key.Y,
                        type = pair.Value.GetType().Name,
                        index = pair.Value switch
                        {
                            HoeDirt dirt => dirt.crop?.indexOfHarvest ?? -1,
                            FruitTree fruitTree => fruitTree.indexOfFruit,
                            Tree tree => tree.treeType,
                            _ => -1
                        }
                    });
                data[location.name] = features;
            }
            string folder = Path.Combine(Program.GetSavesFolder(), name);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
            return path;
        }

        /// <summary>Reads save NAME and starts playing it.</summary>
        public static void Load(string name)
        {
            string path = Path.Combine(Program.GetSavesFolder(), name, name);
            Dictionary<string, List<Feature>> data = JsonConvert.DeserializeObject<Dictionary<string, List<Feature>>>(File.ReadAllText(path))
                ?? throw new InvalidDataException("Save " + name + " is empty.");
            List<GameLocation> locations = new();
            foreach (KeyValuePair<string, List<Feature>> pair in data)
            {
                GameLocation location = new GameLocation(pair.Key);
                foreach (Feature feature in pair.Value)
                    location.terrainFeatures[new Vector2(feature.x, feature.y)] = feature.type switch
                    {
                        "HoeDirt" => new HoeDirt { crop = feature.index < 0 ? null : new Crop { indexOfHarvest = feature.index } },
                        "FruitTree" => new FruitTree { indexOfFruit = feature.index },
                        "Tree" => new Tree { treeType = feature.index },
                        _ => throw new InvalidDataException("Save " + name + " has an unknown terrain feature type: " + feature.type)
                    };
                locations.Add(location);
            }
            Game1.StartGame(locations);
        }

        internal static void SaveNew(string name)
        {
            Save(name);
            NewSaveCreated?.Invoke();
        }
    }
}
