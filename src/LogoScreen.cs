/*
 * Shows a splash logo. It fades the logo in after an initial delay, holds it for a fixed period,
 * fades it out and then switches the session to the pad screen. One TransitionFloat drives both
 * fades: it runs forward in Begin and with the reverse flag in End. The logo's opacity is copied
 * from it after every state.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class LogoScreen
    {
        private readonly Period _delai;
        private readonly Sprite _logo;
        private readonly TransitionFloat _transitionOpacity;
        private Texture2D _fond;
        private LogoScreenState _state;

        public LogoScreen()
        {
            _delai = new Period(2000);
            // The Delay of 1000 postpones the fade-in, which then takes a Duration of 1000 before
            // Begin moves to Wait.
            _transitionOpacity = new TransitionFloat {Start = 0f, End = 1f, Duration = 1000f, Delay = 1000f};
            _logo = new Sprite();
        }

        public void Initialize()
        {
            _state = LogoScreenState.Begin;
            _delai.Init();
            _transitionOpacity.Reset(false);
            _logo.Initialize();
        }

        public void LoadContent(ContentLibrary content)
        {
            _fond = content.GetTexture("square");
            _logo.LoadContent(content, "logoscreen-logo");
            _logo.Center = Resolution.VirtualSize / 2;
        }

        public void Update(GameTime gameTime)
        {
            switch (_state)
            {
                case LogoScreenState.Begin:
                    _transitionOpacity.Update(gameTime);
                    if (_transitionOpacity.IsEnd)
                    {
                        _state = LogoScreenState.Wait;
                    }
                    break;
                case LogoScreenState.Wait:
                    // Period.Update reports when the 2000 hold has elapsed.
                    if (_delai.Update(gameTime))
                    {
                        _state = LogoScreenState.End;
                    }
                    break;
                case LogoScreenState.End:
                    // Passing true runs the same transition back toward its Start of 0; when it
                    // ends, the pad screen takes over.
                    _transitionOpacity.Update(gameTime, true);
                    if (_transitionOpacity.IsEnd)
                    {
                        SessionManager.State = SessionState.Pad;
                    }
                    break;
            }
            // The logo always shows the transition's current value, whichever state updated it.
            _logo.Opacity = _transitionOpacity;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Draw the scene.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
            // Background covers the virtual area with 50 units to spare on every side.
            spriteBatch.Draw(_fond, new Rectangle(-50, -50, (int)Resolution.VirtualSize.X + 100, (int)Resolution.VirtualSize.Y + 100), Color.White);
            _logo.Draw(spriteBatch);
            spriteBatch.End();
        }

        #region Nested type: LogoScreenState

        private enum LogoScreenState
        {
            Begin,
            Wait,
            End
        }

        #endregion
    }
}
