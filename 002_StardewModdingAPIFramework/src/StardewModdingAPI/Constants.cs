using StardewModdingAPI.Framework;

namespace StardewModdingAPI
{
    /// <summary>Contains the paths which the profile selects.</summary>
    public static class Constants
    {
        /// <summary>The folder which holds the game's saves, shared by both profiles.</summary>
        public static string SavesPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "StardewValley", "Saves");

        /// <summary>The game's data folder for the selected profile.</summary>
        public static string DataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FjordProfile.DataDirectoryName);
    }
}
