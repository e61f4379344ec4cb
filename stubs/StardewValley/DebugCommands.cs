// Stand-in for the game's DebugCommands class: the shop export command only.
namespace StardewValley
{
    public static class DebugCommands
    {
        public static class DefaultHandlers
        {
            /// <summary>Writes every known item with its price to a file in the data folder and returns its path.</summary>
            public static string ExportShops(string[] args)
            {
                string path = Path.Combine(Program.GetAppDataFolder("Exports", true), "shops.txt");
                List<string> lines = new();
                foreach (KeyValuePair<int, string> item in Game1.objectInformation)
                {
                    string[] fields = item.Value.Split('/');
                    lines.Add(item.Key + "\t" + fields[0] + "\t" + fields[1]);
                }
                File.WriteAllLines(path, lines);
                return path;
            }
        }
    }
}
