// Stand-in for the XNA Framework 3.1: the mouse. Position and left button come from the input
// script's "mouse" lines (see InputScript.cs); the other buttons stay released, the wheel at 0.
namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed,
    }

    public struct MouseState
    {
        public MouseState(int x, int y, ButtonState leftButton)
            : this()
        {
            X = x;
            Y = y;
            LeftButton = leftButton;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public ButtonState LeftButton { get; private set; }
    }

    public static class Mouse
    {
        public static MouseState GetState()
        {
            return new MouseState(InputScript.MouseX, InputScript.MouseY,
                InputScript.MouseLeft ? ButtonState.Pressed : ButtonState.Released);
        }
    }
}
