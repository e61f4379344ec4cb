// Stand-in for the game's Options class: where the default options file lies.
namespace StardewValley
{
    public class Options
    {
        public static string GetFilePathForDefaultOptions() =>
            Path.Combine(Program.GetAppDataFolder(null, true), "default_options");
    }
}
