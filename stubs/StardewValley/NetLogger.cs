// Stand-in for the game's NetLogger class: dumps its lines to a log file in the local data folder.
namespace StardewValley
{
    public class NetLogger
    {
        public readonly List<string> lines = new();

        /// <summary>Writes the collected lines and returns the file's path.</summary>
        public string Dump()
        {
            string path = Path.Combine(Program.GetLocalAppDataFolder("NetLogs", true), "netlog.txt");
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
