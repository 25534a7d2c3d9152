// Stand-in for the Glyph engine: a column of buttons, one selected (menu-Up/menu-Down or the mouse), chosen with menu-Launch or a click.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class ButtonsMenu
    {
        int _selection;
        int _clicked = -1;

        public List<Button> Buttons { get; } = new List<Button>();
        public int DefaultSelection { get; set; }

        public event EventHandler<MenuEventArgs> Selected;

        public void Add(Button button)
        {
            int index = Buttons.Count;
            Buttons.Add(button);
            button.Activated += (sender, args) => _clicked = index;
        }

        public void AddCollection(IEnumerable<Button> buttons)
        {
            foreach (Button button in buttons)
                Add(button);
        }

        // Back to DefaultSelection.
        public void Reset()
        {
            _selection = DefaultSelection;
            for (var i = 0; i < Buttons.Count; i++)
            {
                Buttons[i].Reset();
                Buttons[i].Enable = i == _selection;
            }
        }

        public void LoadContent(ContentLibrary ressources)
        {
            foreach (Button button in Buttons)
                button.LoadContent(ressources);
        }

        public virtual void Update(GameTime gameTime)
        {
            foreach (Button button in Buttons)
                button.Update(gameTime);
        }

        public virtual void HandleInput(InputManager input)
        {
            if (input.IsActionDownNow("menu-Up"))
                _selection = (_selection + Buttons.Count - 1) % Buttons.Count;
            if (input.IsActionDownNow("menu-Down"))
                _selection = (_selection + 1) % Buttons.Count;

            _clicked = -1;
            for (var i = 0; i < Buttons.Count; i++)
            {
                Buttons[i].HandleInput(input);
                if (input.IsMouseUsed && Buttons[i].IsOver)
                    _selection = i;
            }
            if (_clicked >= 0)
                _selection = _clicked;
            for (var i = 0; i < Buttons.Count; i++)
                Buttons[i].Enable = i == _selection;

            if (_clicked >= 0 || input.IsActionDownNow("menu-Launch"))
                Selected?.Invoke(this, new MenuEventArgs(_selection));
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (Button button in Buttons)
                button.Draw(spriteBatch);
        }
    }
}
