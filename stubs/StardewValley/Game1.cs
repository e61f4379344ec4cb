// Stand-in for the game's Game1 class: the game's global state and its per-frame loop, with no
// graphics device (nothing is rendered and spriteBatch stays null).
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StardewValley.Menus;

namespace StardewValley
{
    public class Game1
    {
        public const byte titleScreenGameMode = 0;
        public const byte playingGameMode = 3;

        public static string version = "1.6.15";
        public static Game1? game1;
        public static Farmer? player;
        public static SpriteBatch? spriteBatch;
        public static byte gameMode = titleScreenGameMode;
        public static bool hasLoadedGame;
        public static GameLocation? currentLocation;
        public static List<GameLocation> locations = new();
        public static IClickableMenu? activeClickableMenu;
        public static bool freezeControls;
        public static bool eventUp;
        public static bool dialogueUp;
        public static bool fadeToBlack;
        public static bool globalFade;
        public static float fadeToBlackAlpha;
        public static Dictionary<int, string> objectInformation = new();

        /// <summary>Single player: this instance hosts the game.</summary>
        public static bool IsMasterGame => true;

        /// <summary>The screen this instance draws (0: the only screen).</summary>
        public int instanceIndex;

        public bool IsExiting { get; private set; }

        public Game1()
        {
            game1 = this;
            player = new Farmer();
            gameMode = titleScreenGameMode;
            activeClickableMenu = new TitleMenu();
        }

        public void Update(GameTime gameTime)
        {
            activeClickableMenu?.update(gameTime);
        }

        public void Draw(GameTime gameTime)
        {
            // Nothing to draw: the stand-in has no graphics device.
        }

        public void Exit()
        {
            IsExiting = true;
        }

        public static string GetScreenshotFolder(bool createIfMissing = true) =>
            Program.GetAppDataFolder("Screenshots", createIfMissing);

        public static GameLocation? getLocationFromName(string name) =>
            locations.FirstOrDefault(location => location.name == name);

        /// <summary>Enters the given locations (plus the Farm, Greenhouse and Town when missing) and starts playing on the Farm.</summary>
        internal static void StartGame(List<GameLocation> loaded)
        {
            foreach (string name in new[] { "Town", "Greenhouse", "Farm" })
                if (!loaded.Any(location => location.name == name))
                    loaded.Insert(0, new GameLocation(name));
            locations = loaded;
            gameMode = playingGameMode;
            hasLoadedGame = true;
            TitleMenu.subMenu = null;
            activeClickableMenu = null;
            currentLocation = getLocationFromName("Farm");
        }
    }
}
