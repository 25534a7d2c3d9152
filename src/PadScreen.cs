/*
 * Runs a full-screen prompt that fades in, waits for the player to confirm, fades out and then
 * switches the session to the home state. A three-step state machine drives it: Begin advances the
 * opacity transition until it ends, Wait leaves opacity where Begin left it, and End runs the same
 * transition backwards before handing control back. Update, HandleInput and Draw run each frame
 * after Initialize and LoadContent. The guide button shows the launch binding and, through its
 * Activated event, also ends the wait.
 */
#region Using Statements
using System;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Papyrus.Localization;
#endregion

namespace Papyrus
{
    public class PadScreen
    {
        #region ScreenState

        private enum PadScreenState
        {
            Begin,
            Wait,
            End,
        }

        #endregion

        #region Graphics

        private Texture2D _fond;

        private readonly Sprite _gamepad;
        private readonly TextSprite _text;
        private readonly GuideButton _button;

        #endregion

        #region Util

        private PadScreenState _state;

        private readonly TransitionFloat _transitionOpacity;

        #endregion

        public PadScreen()
        {
            _button = new GuideButton("menu-Launch", true);
            // Opacity goes from 0 to 1 over 1000 ms after a 1000 ms delay, so content appears
            // about two seconds after the screen starts. The same object is run in reverse for the
            // fade-out.
            _transitionOpacity = new TransitionFloat
                           {
                               Start = 0,
                               End = 1,
                               Duration = 1000,
                               Delay = 1000,
                           };
            _gamepad = new Sprite();
            _text = new TextSprite();

            // Handlers are attached once here, so calling Initialize again does not stack
            // duplicate subscriptions.
            _button.Activated += ButtonOnActivated;
            _button.IconChanged += ButtonOnIconChanged;
        }

        public void Initialize()
        {
            _state = PadScreenState.Begin;

            _gamepad.Initialize();

            _text.Initialize();
            _text.Color = Color.Black;
            _text.Text = UIStrings.PadScreen_Message;

            _button.Initialize();
            _button.DisplayKeyText = false;
            _button.Scale = 0.7f;
        }

        public void LoadContent(ContentLibrary content)
        {
            _fond = content.GetTexture("square");

            _gamepad.LoadContent(content, "padscreen-gamepad");
            _gamepad.Center = Resolution.VirtualSize / 2;

            _text.LoadContent(content, "menuPause");
            _text.Center = new Vector2(Resolution.VirtualSize.X / 2, Resolution.VirtualSize.Y - 200);

            _button.LoadContent(content, "mouse-left", "button-a");
        }

        public void Update(GameTime gameTime)
        {
            switch (_state)
            {
                case PadScreenState.Begin:
                    _transitionOpacity.Update(gameTime);
                    if(_transitionOpacity.IsEnd)
                    {
                        _state = PadScreenState.Wait;
                    }
                    break;

                case PadScreenState.End:
                    // Once the reversed fade reports its end, the session leaves this screen. The
                    // state stays End, so further updates only repeat that hand-off.
                    _transitionOpacity.Update(gameTime, true);
                    if(_transitionOpacity.IsEnd)
                    {
                        SessionManager.State = SessionState.Home;
                    }
                    break;
            }

            // Wait never touches the transition, so these keep the full opacity reached in Begin.
            _gamepad.Opacity = _transitionOpacity;
            _text.Opacity = _transitionOpacity;

            _button.Update(gameTime);
            _button.Opacity = _transitionOpacity;
        }

        public void HandleInput(InputManager input)
        {
            if(_button.KeyName == "")
            {
                _button.GetKeyName(input);
            }

            _button.HandleInput(input);

            if(_state == PadScreenState.Wait)
            {
                // Launch, exit and click actions all confirm. They go through the same handler as
                // a button press, so its Wait-only guard applies to both paths.
                if(input.IsActionDownNow("menu-Launch") || input.IsActionDownNow("menu-Exit") || input.IsActionDownNow("menu-Clic"))
                {
                    ButtonOnActivated(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Shared by the button event and the direct action check in HandleInput; either path only
        /// moves to End, and only from Wait.
        /// </summary>
        private void ButtonOnActivated(object sender, EventArgs eventArgs)
        {
            if (_state != PadScreenState.Wait)
                return;
            _state = PadScreenState.End;
        }

        private void ButtonOnIconChanged(object sender, EventArgs eventArgs)
        {
            // Recomputed on every icon change because the hitbox can differ per icon. This keeps
            // the button inset from the bottom-right corner of the virtual screen.
            _button.Position = Resolution.VirtualSize.Substract(40) - _button.Hitbox.Size().ToVector2();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Opens its own batch with the resolution matrix, so everything is laid out in virtual
            // coordinates. Callers must not already have this batch begun.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
            // The background is not faded. It overshoots each edge by 50 units so no border of the
            // view is left uncovered.
            spriteBatch.Draw(_fond, new Rectangle(-50, -50, (int)Resolution.VirtualSize.X + 100, (int)Resolution.VirtualSize.Y + 100), Color.White);

            _gamepad.Draw(spriteBatch);
            _text.Draw(spriteBatch);

            _button.Draw(spriteBatch);

            spriteBatch.End();
        }
    }
}
