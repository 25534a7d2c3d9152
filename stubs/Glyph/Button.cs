// Stand-in for the Glyph engine: a text that reacts to the mouse (Hover, Leave) and to a click (Activated).
using System;
using Microsoft.Xna.Framework;

namespace Glyph
{
    public class Button : TextSprite
    {
        // True while highlighted: under the mouse, or selected in a ButtonsMenu.
        public bool Enable { get; internal set; }

        internal bool IsOver { get; private set; }

        public event EventHandler Activated;
        public event EventHandler Hover;
        public event EventHandler Leave;

        public void Initialize(string text, int x, int y)
        {
            Initialize();
            Text = text;
            Position = new Vector2(x, y);
        }

        public virtual void Reset()
        {
            Enable = false;
            IsOver = false;
        }

        // The Hitbox is in virtual-screen coordinates, like InputManager.MouseScreen.
        public override void HandleInput(InputManager input)
        {
            bool over = Hitbox.Contains(input.MouseScreen.ToPoint());
            if (over != IsOver)
            {
                IsOver = over;
                (over ? Hover : Leave)?.Invoke(this, EventArgs.Empty);
            }
            if (input.IsMouseUsed)
                Enable = over;
            if (over && input.IsActionDownNow("menu-Clic"))
                Activated?.Invoke(this, EventArgs.Empty);
        }
    }
}
