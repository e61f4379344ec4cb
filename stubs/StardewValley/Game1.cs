// Stand-in for the game's Game1 class: the game is a host program that is not rebuilt here.
using Microsoft.Xna.Framework.Graphics;

namespace StardewValley
{
    public class Game1
    {
        public static Farmer? player;
        public static SpriteBatch? spriteBatch;
    }

    public class Farmer
    {
        public bool CanMove = true;
    }
}
