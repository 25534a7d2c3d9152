// Stand-in for the Glyph engine: one named action and what triggers it (keys, pad buttons, pad sticks, clicks).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Glyph.Input
{
    public class ActionButton
    {
        public string Name { get; }
        public List<Keys> Keys { get; } = new List<Keys>();
        public List<Buttons> Buttons { get; } = new List<Buttons>();
        public bool ClicLeft { get; set; }
        public bool ClicRight { get; set; }
        /// <summary>Left stick direction that triggers the action (Centre: none).</summary>
        public Orientation PadLeft { get; set; }
        public Orientation PadRight { get; set; }
        /// <summary>Stick deflection the direction must pass (0 to 1).</summary>
        public float SensitivityPad { get; set; } = 0.5f;

        public ActionButton(string name)
        {
            Name = name;
        }

        internal bool IsPressed(KeyboardState keyboard, MouseState mouse, GamePadState pad)
        {
            foreach (var key in Keys)
                if (keyboard.IsKeyDown(key))
                    return true;
            foreach (var button in Buttons)
                if (pad.IsButtonDown(button))
                    return true;
            return ClicLeft && mouse.LeftButton == ButtonState.Pressed
                   || ClicRight && mouse.RightButton == ButtonState.Pressed
                   || IsStickPressed(PadLeft, pad.ThumbSticks.Left)
                   || IsStickPressed(PadRight, pad.ThumbSticks.Right);
        }

        bool IsStickPressed(Orientation orientation, Vector2 stick)
        {
            switch (orientation)
            {
                case Orientation.Left: return stick.X < -SensitivityPad;
                case Orientation.Right: return stick.X > SensitivityPad;
                case Orientation.Up: return stick.Y > SensitivityPad;
                case Orientation.DOWN: return stick.Y < -SensitivityPad;
                default: return false;
            }
        }
    }
}
