// Stand-in for the Glyph engine: a prompt showing the key (or pad button) icon of an action, optionally with the key's name on it.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class GuideButton : Sprite
    {
        readonly bool _clickable;
        Texture2D _keyIcon;
        Texture2D _padIcon;
        SpriteFont _font;
        bool _pad;
        bool _shown;

        // clickable: a click on the prompt raises Activated.
        public GuideButton(string actionButtonName, bool clickable)
        {
            ActionButtonName = actionButtonName;
            _clickable = clickable;
            KeyName = "";
            DisplayKeyText = true;
        }

        public string ActionButtonName { get; }
        // Name of the action's first key, "" until GetKeyName finds it.
        public string KeyName { get; private set; }
        public bool DisplayKeyText { get; set; }
        public virtual bool Display => true;

        public event EventHandler Activated;
        // The icon, and so the size, changed.
        public event EventHandler IconChanged;

        // "" for no icon.
        public void LoadContent(ContentLibrary ressources, string keyIcon, string padIcon)
        {
            _keyIcon = keyIcon == "" ? null : ressources.GetTexture(keyIcon);
            _padIcon = padIcon == "" ? null : ressources.GetTexture(padIcon);
            _font = ressources.GetFont("menuPause3");
            ShowIcon();
        }

        public void GetKeyName(InputManager input)
        {
            var action = input.GetAction(ActionButtonName);
            if (action == null || action.Keys.Count == 0)
                return;
            KeyName = action.Keys[0].ToString();
            IconChanged?.Invoke(this, EventArgs.Empty);
        }

        // Looks up the key name while it is still "", and shows the pad icon while the pad is the device in use.
        public virtual void HandleInput(InputManager input)
        {
            if (KeyName == "")
                GetKeyName(input);
            if (input.IsGamePadUsed != _pad)
            {
                _pad = input.IsGamePadUsed;
                ShowIcon();
            }
            if (_clickable && Display && Texture != null && input.IsActionDownNow("menu-Clic")
                && Hitbox.Contains(input.MouseScreen.ToPoint()))
                Activated?.Invoke(this, EventArgs.Empty);
        }

        // Draw shows the prompt as Display stood at this update, even if the caller turns it off afterwards.
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            _shown = Display;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!_shown || Texture == null)
                return;
            base.Draw(spriteBatch);
            if (DisplayKeyText && !_pad && KeyName != "")
            {
                Vector2 size = _font.MeasureString(KeyName) * Scale;
                spriteBatch.DrawString(_font, KeyName, Center - size / 2f, Color.Black * Opacity, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
            }
        }

        void ShowIcon()
        {
            Texture = _pad ? _padIcon : _keyIcon;
            IconChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
