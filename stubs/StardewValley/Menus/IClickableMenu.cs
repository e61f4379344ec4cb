// Stand-in for the game's IClickableMenu class: the base of every menu.
using Microsoft.Xna.Framework;

namespace StardewValley.Menus
{
    public class IClickableMenu
    {
        /// <summary>Called once a frame while the menu is open.</summary>
        public virtual void update(GameTime time)
        {
        }
    }
}
