// Stand-in for the game's InputState class: the mouse and controller as the replayed moves left them.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace StardewValley
{
    public class InputState
    {
        internal int mouseX;
        internal int mouseY;
        internal bool rightButton;
        internal Buttons buttons;

        public MouseState GetMouseState() =>
            new MouseState(mouseX, mouseY, 0, ButtonState.Released, ButtonState.Released, rightButton ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);

        public GamePadState GetGamePadState() =>
            new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, buttons);
    }
}
