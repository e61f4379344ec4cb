// Stand-in for the game's Game1 class: the game's global state and its per-frame loop, with no
// graphics device (nothing is rendered and spriteBatch stays null).
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using StardewValley.Menus;

namespace StardewValley
{
    public class Game1
    {
        public const byte titleScreenGameMode = 0;
        public const byte playingGameMode = 3;
        public const int tileSize = 64;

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
        public static bool menuUp;
        public static Dictionary<int, string> objectInformation = new();
        public static InputState input = new();
        public static Vector2 currentCursorTile;
        public static Rectangle viewport = new Rectangle(0, 0, 1280, 720);
        public static Texture2D? menuTexture;
        public static Color textColor = new Color(34, 17, 34);
        public static SpriteFont smallFont = MakeFont();
        private readonly Moves? moves;

        /// <summary>Single player: this instance hosts the game.</summary>
        public static bool IsMasterGame => true;

        /// <summary>The screen this instance draws (0: the only screen).</summary>
        public int instanceIndex;

        public bool IsExiting { get; private set; }

        public Game1()
        {
            game1 = this;
            player = new Farmer();
            // A new instance starts from the title with no world, even after an earlier one in this process.
            gameMode = titleScreenGameMode;
            hasLoadedGame = false;
            currentLocation = null;
            locations = new();
            input = new();
            activeClickableMenu = new TitleMenu();
            string data = Path.Combine(Path.GetDirectoryName(typeof(Game1).Assembly.Location)!, "Data", "ObjectInformation.json");
            objectInformation = JsonConvert.DeserializeObject<Dictionary<int, string>>(File.ReadAllText(data))!;
            string? movesFile = Environment.GetEnvironmentVariable("SDV_MOVES");
            if (!string.IsNullOrEmpty(movesFile))
                moves = new Moves(movesFile);
        }

        public void Update(GameTime gameTime)
        {
            // The move goes first, so a title that became usable this frame is seen drawn once
            // before a move acts on it.
            moves?.Step(this);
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

        /// <summary>The cursor in screen pixels.</summary>
        public static int getOldMouseX() => input.GetMouseState().X;

        public static int getOldMouseY() => input.GetMouseState().Y;

        public static GameLocation? getLocationFromName(string name) =>
            locations.FirstOrDefault(location => location.name == name);

        /// <summary>
        /// An 8x16 font for the printable ASCII characters. It has no real texture (that needs a
        /// graphics device), so it can measure text but not draw it.
        /// </summary>
        private static SpriteFont MakeFont()
        {
            List<Rectangle> bounds = new();
            List<Rectangle> cropping = new();
            List<char> characters = new();
            List<Vector3> kerning = new();
            for (char c = ' '; c <= '~'; c++)
            {
                bounds.Add(new Rectangle((c - ' ') * 8, 0, 8, 16));
                cropping.Add(new Rectangle(0, 0, 8, 16));
                characters.Add(c);
                kerning.Add(new Vector3(0, 8, 0));
            }
            Texture2D texture = (Texture2D)RuntimeHelpers.GetUninitializedObject(typeof(Texture2D));
            return new SpriteFont(texture, bounds, cropping, characters, 16, 0, kerning, '?');
        }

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
