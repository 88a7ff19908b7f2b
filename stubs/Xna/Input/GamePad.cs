// Stand-in for the XNA Framework 3.1: the game pads. The buttons that are down come from the input
// script (see InputScript.cs); thumbsticks and triggers are at full deflection while their button
// names are down, else at rest. Pads past XNA_GAMEPADS are not connected. No vibration, no dead zones.
using System;

namespace Microsoft.Xna.Framework.Input
{
    [Flags]
    public enum Buttons
    {
        DPadUp = 1,
        DPadDown = 2,
        DPadLeft = 4,
        DPadRight = 8,
        Start = 16,
        Back = 32,
        LeftStick = 64,
        RightStick = 128,
        LeftShoulder = 256,
        RightShoulder = 512,
        BigButton = 2048,
        A = 4096,
        B = 8192,
        X = 16384,
        Y = 32768,
        LeftThumbstickLeft = 2097152,
        RightTrigger = 4194304,
        LeftTrigger = 8388608,
        RightThumbstickUp = 16777216,
        RightThumbstickDown = 33554432,
        RightThumbstickRight = 67108864,
        RightThumbstickLeft = 134217728,
        LeftThumbstickUp = 268435456,
        LeftThumbstickDown = 536870912,
        LeftThumbstickRight = 1073741824,
    }

    public struct GamePadButtons
    {
        readonly Buttons buttons;

        public GamePadButtons(Buttons buttons)
        {
            this.buttons = buttons;
        }

        ButtonState Get(Buttons button) { return (buttons & button) != 0 ? ButtonState.Pressed : ButtonState.Released; }

        /// <summary>
        /// Only A and Y are read in this stub, unlike XNA, whose GamePadButtons also exposes B, X,
        /// Back, Start, BigButton, the shoulders and the stick buttons.
        /// </summary>
        public ButtonState A { get { return Get(Buttons.A); } }
        public ButtonState Y { get { return Get(Buttons.Y); } }
    }

    public struct GamePadThumbSticks
    {
        public GamePadThumbSticks(Vector2 leftThumbstick, Vector2 rightThumbstick)
            : this()
        {
            Left = leftThumbstick;
            Right = rightThumbstick;
        }

        public Vector2 Left { get; private set; }
        public Vector2 Right { get; private set; }
    }

    public struct GamePadTriggers
    {
        public GamePadTriggers(float leftTrigger, float rightTrigger)
            : this()
        {
            Left = leftTrigger;
            Right = rightTrigger;
        }

        public float Left { get; private set; }
        public float Right { get; private set; }
    }

    public struct GamePadState
    {
        readonly Buttons buttons;
        readonly bool connected;

        /// <summary>
        /// Internal and built from a button mask alone in this stub, unlike XNA, whose GamePadState
        /// has public constructors that take thumbsticks, triggers, buttons and a DPad.
        /// </summary>
        internal GamePadState(bool connected, Buttons buttons)
        {
            this.connected = connected;
            this.buttons = buttons;
        }

        public bool IsConnected { get { return connected; } }
        /// <summary>
        /// This stub has no DPad property, unlike XNA, even though the mask can hold the DPad
        /// buttons; only IsButtonDown reads them.
        /// </summary>
        public GamePadButtons Buttons { get { return new GamePadButtons(buttons); } }

        /// <summary>XNA's Y axis points up: LeftThumbstickUp gives Left.Y = 1.</summary>
        public GamePadThumbSticks ThumbSticks
        {
            get
            {
                return new GamePadThumbSticks(
                    new Vector2(Axis(Input.Buttons.LeftThumbstickRight, Input.Buttons.LeftThumbstickLeft),
                                Axis(Input.Buttons.LeftThumbstickUp, Input.Buttons.LeftThumbstickDown)),
                    new Vector2(Axis(Input.Buttons.RightThumbstickRight, Input.Buttons.RightThumbstickLeft),
                                Axis(Input.Buttons.RightThumbstickUp, Input.Buttons.RightThumbstickDown)));
            }
        }

        public GamePadTriggers Triggers
        {
            get { return new GamePadTriggers(Axis(Input.Buttons.LeftTrigger, 0), Axis(Input.Buttons.RightTrigger, 0)); }
        }

        public bool IsButtonDown(Buttons button)
        {
            return (buttons & button) == button;
        }

        public bool IsButtonUp(Buttons button)
        {
            return (buttons & button) != button;
        }

        float Axis(Buttons plus, Buttons minus)
        {
            return ((buttons & plus) != 0 ? 1f : 0f) - ((buttons & minus) != 0 ? 1f : 0f);
        }
    }

    public static class GamePad
    {
        /// <summary>A pad that is not connected gives the default state (IsConnected false).</summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            int pad = (int)playerIndex;
            if (pad >= InputScript.PadCount)
                return new GamePadState();
            return new GamePadState(true, InputScript.PadsDown[pad]);
        }
    }
}
