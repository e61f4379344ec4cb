// Stand-in for the game's Program class: the game's data, local data and saves folders.
using System.Runtime.CompilerServices;

namespace StardewValley
{
    public static class Program
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAppDataFolder(string? subfolder, bool createIfMissing) =>
            Folder(Environment.SpecialFolder.ApplicationData, subfolder, createIfMissing);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLocalAppDataFolder(string? subfolder, bool createIfMissing) =>
            Folder(Environment.SpecialFolder.LocalApplicationData, subfolder, createIfMissing);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSavesFolder() =>
            Folder(Environment.SpecialFolder.ApplicationData, "Saves", true);

        /// <summary>Appends a line to the error log in the data folder and returns the log's path.</summary>
        public static string LogError(string message)
        {
            string path = Path.Combine(GetAppDataFolder("ErrorLogs", true), "game-errors.txt");
            File.AppendAllText(path, message + Environment.NewLine);
            return path;
        }

        private static string Folder(Environment.SpecialFolder root, string? subfolder, bool createIfMissing)
        {
            string path = Path.Combine(Environment.GetFolderPath(root), "StardewValley");
            if (subfolder != null)
                path = Path.Combine(path, subfolder);
            if (createIfMissing)
                Directory.CreateDirectory(path);
            return path;
        }
    }
}
