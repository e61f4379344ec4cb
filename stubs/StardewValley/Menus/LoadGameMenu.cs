// Stand-in for the game's LoadGameMenu class: lists the saves in the saves folder.
namespace StardewValley.Menus
{
    public class LoadGameMenu : IClickableMenu
    {
        public static List<string> FindSaveNames()
        {
            List<string> names = new();
            foreach (string dir in Directory.GetDirectories(Program.GetSavesFolder()))
                names.Add(Path.GetFileName(dir));
            names.Sort(StringComparer.Ordinal);
            return names;
        }
    }
}
