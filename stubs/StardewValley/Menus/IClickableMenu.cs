// Stand-in for the game's IClickableMenu class: the base of every menu.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace StardewValley.Menus
{
    public class IClickableMenu
    {
        /// <summary>Called once a frame while the menu is open.</summary>
        public virtual void update(GameTime time)
        {
        }

        /// <summary>Prints the box it would draw, as there is no screen.</summary>
        public static void drawTextureBox(SpriteBatch? b, Texture2D? texture, Rectangle sourceRect, int x, int y, int width, int height, Color color) =>
            Console.WriteLine("[draw] box at (" + x + ", " + y + ") size " + width + "x" + height);
    }
}
