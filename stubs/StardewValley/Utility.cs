// Stand-in for the game's Utility class: text drawing, printed to the console as there is no screen.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace StardewValley
{
    public static class Utility
    {
        public static void drawTextWithShadow(SpriteBatch? b, string text, SpriteFont font, Vector2 position, Color color) =>
            Console.WriteLine("[draw] text '" + text + "' at (" + (int)position.X + ", " + (int)position.Y + ")");
    }
}
