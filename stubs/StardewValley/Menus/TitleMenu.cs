// Stand-in for the game's TitleMenu class: the title screen, which becomes usable once its intro has played.
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;

namespace StardewValley.Menus
{
    public class TitleMenu : IClickableMenu
    {
        public static IClickableMenu? subMenu;

        // The timers count frames: the screen fades in from white, then the logo fades in, then
        // the title slides into place and the four buttons appear one every 5 frames (80 frames).
        public bool titleInPosition;
        public int buttonsToShow;
        public int logoFadeTimer = 30;
        public int fadeFromWhiteTimer = 30;
        private int buttonTimer;

        public override void update(GameTime time)
        {
            if (fadeFromWhiteTimer > 0)
                fadeFromWhiteTimer--;
            else if (logoFadeTimer > 0)
                logoFadeTimer--;
            else if (!titleInPosition)
                titleInPosition = true;
            else if (buttonsToShow < 4 && ++buttonTimer % 5 == 0)
                buttonsToShow++;
        }

        private bool ShouldAllowInteraction() =>
            subMenu == null && titleInPosition && buttonsToShow >= 4 && logoFadeTimer <= 0 && fadeFromWhiteTimer <= 0;

        internal bool IsInteractive => ShouldAllowInteraction();

        /// <summary>Starts a new game for the current player and writes its first save.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void createdNewCharacter(bool skipIntro)
        {
            Game1.StartGame(new List<GameLocation>());
            SaveGame.SaveNew(Game1.player!.Name);
        }
    }
}
