// Stand-in for YEngine (see Engine.cs): the keyboard and the gamepad, read once a frame by Engine.Update.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace YEngine
{
    public class KeyboardDevice
    {
        KeyboardState current, previous;

        public void Update()
        {
            previous = current;
            current = Keyboard.GetState();
        }

        public bool IsKeyDown(Keys key) => current.IsKeyDown(key);

        // true on the frame the key goes down
        public bool WasKeyPressed(Keys key) => current.IsKeyDown(key) && previous.IsKeyDown(key) == false;
    }

    // A real pad where one is connected; otherwise this machine has none, and the pad is played from the keyboard:
    // numpad 8/4/2/6 left stick, Q/E DPad left/right, Z left shoulder, V right shoulder, B and X the B and X buttons.
    public class GamepadDevice
    {
        GamePadState current, previous;
        Vector2 pausedVibration;
        Vector2 vibration;
        bool padSeen;

        public bool vibrationPaused;

        public GamepadDevice(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; }

        public bool IsConnected => !padSeen || current.IsConnected;

        public Vector2 LeftStickPosition => current.ThumbSticks.Left;

        public void Update()
        {
            previous = current;
            current = GamePad.GetState(PlayerIndex);
            padSeen |= current.IsConnected;
            if (!padSeen)
                current = FromKeyboard(Keyboard.GetState());
        }

        static GamePadState FromKeyboard(KeyboardState keys)
        {
            Vector2 leftStick = new Vector2((keys.IsKeyDown(Keys.NumPad6) ? 1 : 0) - (keys.IsKeyDown(Keys.NumPad4) ? 1 : 0),
                (keys.IsKeyDown(Keys.NumPad8) ? 1 : 0) - (keys.IsKeyDown(Keys.NumPad2) ? 1 : 0));
            var buttons = new System.Collections.Generic.List<Buttons>();
            if (keys.IsKeyDown(Keys.Q)) buttons.Add(Buttons.DPadLeft);
            if (keys.IsKeyDown(Keys.E)) buttons.Add(Buttons.DPadRight);
            if (keys.IsKeyDown(Keys.Z)) buttons.Add(Buttons.LeftShoulder);
            if (keys.IsKeyDown(Keys.V)) buttons.Add(Buttons.RightShoulder);
            if (keys.IsKeyDown(Keys.B)) buttons.Add(Buttons.B);
            if (keys.IsKeyDown(Keys.X)) buttons.Add(Buttons.X);
            return new GamePadState(leftStick, Vector2.Zero, 0, 0, buttons.ToArray());
        }

        public bool IsButtonDown(Buttons button) => current.IsButtonDown(button);

        public bool WasButtonPressed(Buttons button) => current.IsButtonDown(button) && previous.IsButtonUp(button);

        public bool WasButtonReleased(Buttons button) => current.IsButtonUp(button) && previous.IsButtonDown(button);

        public void SetVibration(float left, float right)
        {
            vibration = new Vector2(left, right);
            GamePad.SetVibration(PlayerIndex, left, right);
        }

        public void PauseVibration()
        {
            pausedVibration = vibration;
            SetVibration(0, 0);
            vibrationPaused = true;
        }

        public void ResumeVibration()
        {
            SetVibration(pausedVibration.X, pausedVibration.Y);
            vibrationPaused = false;
        }
    }
}
