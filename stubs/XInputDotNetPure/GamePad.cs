// Stand-in for the XInputDotNetPure gamepad library: GamePad.GetState(PlayerIndex) returns the
// state the host last stored with GamePad.SetState. No real controller is read. A pad that was
// never set reads as default(GamePadState): not connected, nothing pressed.
using System;

namespace XInputDotNetPure
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    // Pressed comes first, as in XInput. GamePadButtons stores bools, so a default button
    // still reads as Released.
    public enum ButtonState
    {
        Pressed,
        Released
    }

    public struct GamePadButtons
    {
        private bool leftShoulderPressed;
        private bool rightShoulderPressed;

        public GamePadButtons(ButtonState leftShoulder, ButtonState rightShoulder)
        {
            leftShoulderPressed = leftShoulder == ButtonState.Pressed;
            rightShoulderPressed = rightShoulder == ButtonState.Pressed;
        }

        public ButtonState LeftShoulder
        {
            get { return leftShoulderPressed ? ButtonState.Pressed : ButtonState.Released; }
        }

        public ButtonState RightShoulder
        {
            get { return rightShoulderPressed ? ButtonState.Pressed : ButtonState.Released; }
        }
    }

    public struct GamePadState
    {
        private bool isConnected;
        private GamePadButtons buttons;

        public GamePadState(bool isConnected, ButtonState leftShoulder, ButtonState rightShoulder)
        {
            this.isConnected = isConnected;
            buttons = new GamePadButtons(leftShoulder, rightShoulder);
        }

        public bool IsConnected
        {
            get { return isConnected; }
        }

        public GamePadButtons Buttons
        {
            get { return buttons; }
        }
    }

    public static class GamePad
    {
        // The tasks poll pads from their own threads, so every access takes this lock.
        private static readonly object stateLock = new object();
        private static readonly GamePadState[] states = new GamePadState[4];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            int index = ToIndex(playerIndex);
            lock (stateLock)
            {
                return states[index];
            }
        }

        // Host side: stores what GetState returns for this pad from now on.
        public static void SetState(PlayerIndex playerIndex, GamePadState state)
        {
            int index = ToIndex(playerIndex);
            lock (stateLock)
            {
                states[index] = state;
            }
        }

        private static int ToIndex(PlayerIndex playerIndex)
        {
            int index = (int)playerIndex;
            if (index < 0 || index >= 4)
            {
                throw new ArgumentOutOfRangeException("playerIndex");
            }
            return index;
        }
    }
}
