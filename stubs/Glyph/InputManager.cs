// Stand-in for the Glyph engine: per-frame input state and the game's named actions.
using System.Collections.Generic;
using Glyph.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Glyph
{
    /// <summary>
    /// Update reads the devices once per frame. An action is pressed while any of its triggers is held,
    /// and "down now" on the first frame it is pressed. Actions never added are never pressed.
    /// </summary>
    public class InputManager
    {
        readonly HashSet<string> _pressed = new HashSet<string>();
        readonly HashSet<string> _pressedBefore = new HashSet<string>();
        KeyboardState _keyboard;
        KeyboardState _keyboardBefore;
        MouseState _mouseBefore;

        public GameControls Controls { get; set; }
        public MouseState Mouse { get; private set; }
        public GamePadState GamePad { get; private set; }
        /// <summary>The game pad is the device used last.</summary>
        public bool IsGamePadUsed { get; private set; }
        /// <summary>The mouse is the device used last.</summary>
        public bool IsMouseUsed { get; private set; }

        /// <summary>Mouse in virtual screen coordinates.</summary>
        public Vector2 MouseScreen => Resolution.ToVirtual(new Vector2(Mouse.X, Mouse.Y));
        /// <summary>Mouse in world coordinates.</summary>
        public Vector2 MouseSpace => Camera.ToWorld(MouseScreen);

        internal void Update()
        {
            _keyboardBefore = _keyboard;
            _mouseBefore = Mouse;
            _keyboard = Keyboard.GetState();
            Mouse = Microsoft.Xna.Framework.Input.Mouse.GetState();
            GamePad = Microsoft.Xna.Framework.Input.GamePad.GetState(PlayerIndex.One);

            var mouseUsed = Mouse.X != _mouseBefore.X || Mouse.Y != _mouseBefore.Y
                            || Mouse.LeftButton == ButtonState.Pressed || Mouse.RightButton == ButtonState.Pressed;
            if (_keyboard.GetPressedKeys().Length > 0)
                IsGamePadUsed = IsMouseUsed = false;
            if (mouseUsed)
            {
                IsMouseUsed = true;
                IsGamePadUsed = false;
            }
            if (GamePad.IsConnected && (GamePad.ThumbSticks.Left != Vector2.Zero || GamePad.ThumbSticks.Right != Vector2.Zero))
            {
                IsGamePadUsed = true;
                IsMouseUsed = false;
            }

            _pressedBefore.Clear();
            _pressedBefore.UnionWith(_pressed);
            _pressed.Clear();
            if (Controls == null)
                return;
            foreach (var actions in Controls)
                foreach (var action in actions)
                    if (action.IsPressed(_keyboard, Mouse, GamePad))
                        _pressed.Add(action.Name);
        }

        public bool IsActionPressed(string name)
        {
            return _pressed.Contains(name);
        }

        public bool IsActionDownNow(string name)
        {
            return _pressed.Contains(name) && !_pressedBefore.Contains(name);
        }

        public bool IsKeyDownNow(Keys key)
        {
            return _keyboard.IsKeyDown(key) && !_keyboardBefore.IsKeyDown(key);
        }

        internal ActionButton GetAction(string name)
        {
            if (Controls != null)
                foreach (var actions in Controls)
                    foreach (var action in actions)
                        if (action.Name == name)
                            return action;
            return null;
        }
    }
}
