// Stand-in for the game's StartupPreferences class: a small preferences file in the data folder.
namespace StardewValley
{
    public class StartupPreferences
    {
        public bool startMuted;

        public void savePreferences() =>
            File.WriteAllText(Path.Combine(Program.GetAppDataFolder(null, true), "startup_preferences"), startMuted.ToString());

        public void loadPreferences()
        {
            string path = Path.Combine(Program.GetAppDataFolder(null, true), "startup_preferences");
            if (File.Exists(path))
                startMuted = bool.Parse(File.ReadAllText(path).Trim());
        }
    }
}
