using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SyvaTo
{
    /// <summary>
    /// Keyboard and the four pads, read once a frame by Engine.Update. "New press" means down now
    /// and up the frame before; "hold" means down now.
    /// </summary>
    public class InputState
    {
        public GamePadState[] CurrentGamePadStates = new GamePadState[4];
        public GamePadState[] LastGamePadStates = new GamePadState[4];
        public KeyboardState CurrentKeyboardState;
        public KeyboardState LastKeyboardState;

        /// <summary>
        /// Keeps this frame's states as the last ones and reads the new ones.
        /// </summary>
        public void Update()
        {
            LastKeyboardState = CurrentKeyboardState;
            CurrentKeyboardState = Keyboard.GetState();
            for (int i = 0; i < 4; i++)
            {
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        /// <summary>
        /// Key pressed this frame; the keyboard counts as the given player's.
        /// </summary>
        public bool IsNewKeyPress(Keys Key, PlayerIndex Player, out PlayerIndex playerIndex)
        {
            playerIndex = Player;
            return CurrentKeyboardState.IsKeyDown(Key) && LastKeyboardState.IsKeyUp(Key);
        }

        /// <summary>
        /// Key held down.
        /// </summary>
        public bool IsNewKeyHold(Keys Key)
        {
            return CurrentKeyboardState.IsKeyDown(Key);
        }

        /// <summary>
        /// Button pressed this frame on the given player's pad.
        /// </summary>
        public bool IsNewButtonPress(Buttons Button, PlayerIndex Player, out PlayerIndex playerIndex)
        {
            playerIndex = Player;
            int i = (int)Player;
            return CurrentGamePadStates[i].IsButtonDown(Button) && LastGamePadStates[i].IsButtonUp(Button);
        }

        /// <summary>
        /// Button pressed this frame on any pad; playerIndex gives the first such pad.
        /// </summary>
        public bool IsAnyNewButtonPress(Buttons Button, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < 4; i++)
            {
                if (IsNewButtonPress(Button, (PlayerIndex)i, out playerIndex))
                    return true;
            }
            playerIndex = PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// Button held on the given player's pad.
        /// </summary>
        public bool IsButtonHold(Buttons Button, PlayerIndex Player, out PlayerIndex playerIndex)
        {
            playerIndex = Player;
            return CurrentGamePadStates[(int)Player].IsButtonDown(Button);
        }

        /// <summary>
        /// Button held on any pad, the given player's pad first; playerIndex gives that pad.
        /// </summary>
        public bool IsAnyNewButtonHold(Buttons Button, PlayerIndex Player, out PlayerIndex playerIndex)
        {
            if (IsButtonHold(Button, Player, out playerIndex))
                return true;
            for (int i = 0; i < 4; i++)
            {
                if (IsButtonHold(Button, (PlayerIndex)i, out playerIndex))
                    return true;
            }
            playerIndex = Player;
            return false;
        }
    }
}
