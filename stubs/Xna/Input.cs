// Stand-in for XNA 4.0: Microsoft.Xna.Framework.Input, fed by the game window's key and mouse events; no game pad is ever connected.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    // Values are the Windows virtual-key codes, as in System.Windows.Forms.Keys.
    public enum Keys
    {
        Enter = 13, Escape = 27, Space = 32, Left = 37, Up, Right, Down,
        A = 65, D = 68, M = 77, W = 87, LeftShift = 160, LeftControl = 162, LeftAlt = 164
    }

    [Flags]
    public enum Buttons
    {
        DPadUp = 1, DPadDown = 2, DPadLeft = 4, DPadRight = 8, Start = 16, Back = 32,
        A = 4096, B = 8192, X = 16384, Y = 32768
    }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        private readonly Keys[] _keys;

        internal KeyboardState(Keys[] keys) { _keys = keys; }

        public bool IsKeyDown(Keys key) => _keys != null && Array.IndexOf(_keys, key) >= 0;
        public Keys[] GetPressedKeys() => _keys == null ? new Keys[0] : (Keys[])_keys.Clone();
    }

    // The keyboard state, kept from the attached window's key events (or fed by the engine).
    public static class Keyboard
    {
        private static readonly HashSet<Keys> KeysDown = new HashSet<Keys>();

        public static KeyboardState GetState()
        {
            lock (KeysDown)
                return new KeyboardState(new List<Keys>(KeysDown).ToArray());
        }

        internal static void Attach(Control window)
        {
            window.KeyDown += (s, e) => SetKey(Map(e.KeyCode), true);
            window.KeyUp += (s, e) => SetKey(Map(e.KeyCode), false);
            if (window is Form form)
                form.Deactivate += (s, e) => { lock (KeysDown) KeysDown.Clear(); };
        }

        internal static void SetKey(Keys key, bool down)
        {
            lock (KeysDown)
                if (down)
                    KeysDown.Add(key);
                else
                    KeysDown.Remove(key);
        }

        // WinForms reports the generic modifier keys; XNA names the left ones.
        private static Keys Map(System.Windows.Forms.Keys key)
        {
            switch (key)
            {
                // Shift, Ctrl and Alt come out as their left keys here whichever side is pressed,
                // whereas XNA reports RightShift, RightControl or RightAlt for the right ones.
                case System.Windows.Forms.Keys.ShiftKey: return Keys.LeftShift;
                case System.Windows.Forms.Keys.ControlKey: return Keys.LeftControl;
                case System.Windows.Forms.Keys.Menu: return Keys.LeftAlt;
                default: return (Keys)(int)key;
            }
        }
    }

    public struct MouseState
    {
        internal MouseState(int x, int y, bool left, bool right)
        {
            X = x;
            Y = y;
            LeftButton = left ? ButtonState.Pressed : ButtonState.Released;
            RightButton = right ? ButtonState.Pressed : ButtonState.Released;
        }

        public int X { get; }
        public int Y { get; }
        public ButtonState LeftButton { get; }
        public ButtonState RightButton { get; }
    }

    // The mouse state, in the attached window's client coordinates, kept from its mouse events (or fed by the engine).
    public static class Mouse
    {
        private static readonly object Lock = new object();
        private static Control _window;
        private static int _x, _y;
        private static bool _left, _right;

        public static MouseState GetState()
        {
            lock (Lock)
                return new MouseState(_x, _y, _left, _right);
        }

        public static void SetPosition(int x, int y)
        {
            lock (Lock)
            {
                _x = x;
                _y = y;
            }
            if (_window != null)
                Cursor.Position = _window.PointToScreen(new System.Drawing.Point(x, y));
        }

        internal static void Attach(Control window)
        {
            _window = window;
            window.MouseMove += (s, e) => SetMouse(e.X, e.Y, _left, _right);
            window.MouseDown += (s, e) => Press(e, true);
            window.MouseUp += (s, e) => Press(e, false);
            if (window is Form form)
                form.Deactivate += (s, e) => SetMouse(_x, _y, false, false);
        }

        internal static void SetMouse(int x, int y, bool left, bool right)
        {
            lock (Lock)
            {
                _x = x;
                _y = y;
                _left = left;
                _right = right;
            }
        }

        private static void Press(MouseEventArgs e, bool down)
        {
            SetMouse(e.X, e.Y, e.Button == MouseButtons.Left ? down : _left, e.Button == MouseButtons.Right ? down : _right);
        }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get; }
        public Vector2 Right { get; }
    }

    // No pad is ever connected: every state is the released, centred one.
    public struct GamePadState
    {
        public bool IsConnected => false;
        public GamePadThumbSticks ThumbSticks { get; }

        public bool IsButtonDown(Buttons button) => false;
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) => new GamePadState();
    }
}
