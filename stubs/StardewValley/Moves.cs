// Stand-in for the player at the game's controls: plays the moves from the file named by
// SDV_MOVES, one move a frame. The moves are: wait N, newgame NAME, load NAME, warp LOCATION,
// cursor X Y, press right|BUTTON, release right|BUTTON; blank lines and # comments are skipped.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using StardewValley.Menus;

namespace StardewValley
{
    internal sealed class Moves
    {
        private readonly Queue<string> lines = new();
        private int wait;

        public Moves(string path)
        {
            foreach (string line in File.ReadAllLines(path))
                if (line.Trim().Length > 0 && !line.TrimStart().StartsWith('#'))
                    lines.Enqueue(line.Trim());
        }

        /// <summary>Applies the next move, if any is due; exits the game when none are left.</summary>
        public void Step(Game1 game)
        {
            if (wait > 0)
            {
                wait--;
                return;
            }
            if (lines.Count == 0)
            {
                game.Exit();
                return;
            }
            string line = lines.Peek();
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            TitleMenu? title = Game1.activeClickableMenu as TitleMenu;
            if (words[0] is "newgame" or "load")
            {
                if (title == null)
                    throw new InvalidOperationException("Move '" + line + "' needs the title screen.");
                // Held until the title screen takes input.
                if (!title.IsInteractive)
                    return;
            }
            lines.Dequeue();
            Console.WriteLine("[game] " + line);
            switch (words[0])
            {
                case "wait":
                    wait = int.Parse(words[1]);
                    break;
                case "newgame":
                    Game1.player!.Name = words[1];
                    title!.createdNewCharacter(true);
                    break;
                case "load":
                    SaveGame.Load(words[1]);
                    break;
                case "warp":
                    Game1.currentLocation = Game1.getLocationFromName(words[1]) ?? throw new InvalidOperationException("No location named " + words[1] + ".");
                    break;
                case "cursor":
                    Game1.currentCursorTile = new Vector2(int.Parse(words[1]), int.Parse(words[2]));
                    Game1.input.mouseX = (int)Game1.currentCursorTile.X * Game1.tileSize + Game1.tileSize / 2;
                    Game1.input.mouseY = (int)Game1.currentCursorTile.Y * Game1.tileSize + Game1.tileSize / 2;
                    break;
                case "press" or "release":
                    bool down = words[0] == "press";
                    if (words[1] == "right")
                        Game1.input.rightButton = down;
                    else
                    {
                        Buttons button = Enum.Parse<Buttons>(words[1], true);
                        Game1.input.buttons = down ? Game1.input.buttons | button : Game1.input.buttons & ~button;
                    }
                    break;
                default:
                    throw new FormatException("Unknown move: " + line);
            }
        }
    }
}
