/*
 * A sprite that fades in, stays visible for a set time, fades out and then stops drawing.
 * Initialize must run first: it puts the sprite at the given centre and direction, sets opacity to
 * zero and sets the wait length. Each Update call advances the current phase, and a phase change
 * takes effect on the next call. IsEnd and Draw both read the same state, so the sprite stops
 * drawing exactly when IsEnd turns true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Glyph;

namespace Papyrus
{
    public class BackgroundImage : Sprite
    {
        /// <summary>
        /// Length in milliseconds of each fade, used for both the fade-in and the fade-out.
        /// </summary>
        const float DurationOpacity = 1000;
        const float FinalOpacity = 1f;

        enum BackgroundImageState
        {
            None,
            Apparition,
            Wait,
            Disparition,
        }

        BackgroundImageState _state;

        /// <summary>
        /// The 1000 given here is replaced by the duration passed to Initialize.
        /// </summary>
        readonly Period _period = new Period(1000);
        /// <summary>
        /// One transition object serves both fades; only the start and end values passed to it are
        /// swapped.
        /// </summary>
        readonly TransitionFloat _transitionOpacity = new TransitionFloat();

        public bool IsEnd
        {
            get { return _state == BackgroundImageState.None; }
        }

        public void Initialize(Vector2 pos,Vector2 dir, int duration)
        {
            Initialize();
            _state = BackgroundImageState.Apparition;

            Center = pos;
            Direction = dir;
            Opacity = 0;

            _period.Interval = duration;
            _period.Init();
        }

        public override void Update(GameTime gameTime)
        {

            switch (_state)
            {
                case BackgroundImageState.Apparition:
                    base.Update(gameTime);
                    Opacity = _transitionOpacity.Update(gameTime, 0, FinalOpacity, DurationOpacity);
                    // Exact comparison, so the state changes only once the transition returns
                    // exactly 1.
                    if (Opacity == FinalOpacity)
                    {
                        _state = BackgroundImageState.Wait;
                    }
                    break;
                case BackgroundImageState.Wait:
                    base.Update(gameTime);
                    _period.Update(gameTime);
                    if (_period.IsEnd)
                    {
                        _state = BackgroundImageState.Disparition;
                    }
                    break;
                case BackgroundImageState.Disparition:
                    base.Update(gameTime);
                    Opacity = _transitionOpacity.Update(gameTime, FinalOpacity, 0, DurationOpacity);
                    if (Opacity == 0f)
                    {
                        _state = BackgroundImageState.None;
                    }
                    break;
                // In the None state base.Update is skipped, so a finished image no longer updates
                // at all.
                default:
                    return;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (_state != BackgroundImageState.None)
            {
                base.Draw(spriteBatch);
            }
        }
    }
}
