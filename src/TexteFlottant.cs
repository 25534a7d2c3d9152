/*
 * Shows a text that fades in, stays fully visible while a wait period runs, then fades out and
 * stops. Until Initialize is called the state is None, so Update and Draw do nothing. Initialize
 * places the text, resets opacity and the wait period, and starts the fade-in. Contour and shadow
 * take their opacity from the text, so all three fade together. IsEnd lets the owner know when the
 * cycle has finished.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Papyrus
{
    /// <summary>
    /// Texte flottant s'éloignant du personnage joueur, apparait se maintient puis disparait
    /// </summary>
    public sealed class TexteFlottant : TextSprite
    {
        #region Constants
        /// <summary>
        /// This duration is passed to both the fade-in and the fade-out transitions.
        /// </summary>
        private const float DurationOpacity = 1000;
        #endregion

        #region State
        /// <summary>
        /// State du mob
        /// </summary>
        private enum TexteFlottantState
        {
            None,
            Apparition,
            Wait,
            Disparition
        }
        /// <summary>
        /// Moves Apparition, then Wait, then Disparition, then None.
        /// </summary>
        private TexteFlottantState _state;
        #endregion

        #region Timers
        /// <summary>
        /// Sets how long the text stays fully opaque between the two fades.
        /// </summary>
        private readonly Period _period = new Period(3000);
        #endregion

        #region Transitions
        /// <summary>
        /// One transition object serves both the fade-in and the fade-out.
        /// </summary>
        private readonly TransitionFloat _transitionOpacity = new TransitionFloat();
        #endregion

        #region Overrides
        /// <summary>
        /// Contour and shadow return the text's own Opacity, so they never outlast it.
        /// </summary>
        public override float ContourOpacity { get { return Opacity; } }
        public override float ShadowOpacity { get { return Opacity; } }
        #endregion

        #region Properties
        /// <summary>
        /// True both before Initialize and after the fade-out has ended.
        /// </summary>
        public bool IsEnd { get { return _state == TexteFlottantState.None; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructeur par défaut de la classe
        /// </summary>
        public TexteFlottant(String txt)
        {
            Text = txt;
            Scale = 1f;
            Speed = 0.05f;
            Opacity = 0;
            Color = Color.White;
            Contour = 1;
            ContourColor = Color.Gray;
            Shadow = new Vector2(2, 2);
            ShadowColor = Color.Black;
            // Starting at None keeps the text hidden and frozen until Initialize.
            _state = TexteFlottantState.None;
        }
        #endregion

        #region Methods
        #region Initialize
        /// <summary>
        /// Initialisation du mob
        /// </summary>
        public void Initialize(Vector2 pos, Vector2 dir)
        {
            _state = TexteFlottantState.Apparition;
            // pos is an offset from the centre of the virtual screen. For example, pos (0, -50) on
            // a 1280x720 virtual size gives a centre of (640, 310).
            Center = Resolution.VirtualSize / 2 + pos;
            Direction = dir;
            Opacity = 0;
            // Resets the wait so that each new cycle waits the full period.
            _period.Init();
        }
        #endregion
        #region LoadContent
        /// <summary>
        /// Chargement des ressources relatives aux animations et au son du mob
        /// </summary>
        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "texteFlottant");
        }
        #endregion
        #region Update
        public override void Update(GameTime gameTime)
        {
            switch (_state)
            {
                case TexteFlottantState.Apparition:
                    base.Update(gameTime);
                    // Transition opacity
                    Opacity = _transitionOpacity.Update(gameTime, 0f, 1f, DurationOpacity, false);
                    // The state changes to Wait only once the transition returns exactly 1.
                    if (Math.Abs(Opacity - 1f) < float.Epsilon)
                        _state = TexteFlottantState.Wait;
                    break;

                case TexteFlottantState.Wait:
                    base.Update(gameTime);
                    _period.Update(gameTime);
                    if (_period.IsEnd)
                        _state = TexteFlottantState.Disparition;
                    break;

                case TexteFlottantState.Disparition:
                    base.Update(gameTime);
                    // Transition opacity
                    Opacity = _transitionOpacity.Update(gameTime, 1f, 0f, DurationOpacity, false);
                    // The cycle ends only when the opacity is back at 0. After that, IsEnd becomes
                    // true.
                    if (Math.Abs(Opacity) < float.Epsilon)
                        _state = TexteFlottantState.None;
                    break;
                case TexteFlottantState.None:
                    return;
            }
        }
        #endregion
        #region PrevisionalPosition
        /// <summary>
        /// Position du texte à un instant t
        /// </summary>
        public Rectangle PrevisionalPosition(float moment)
        {
            // Projects forward from Position, not Center. For example, Direction (1, 0), Speed
            // 0.05 and moment 200 give a point 10 units to the right. The rectangle keeps the
            // current Hitbox size.
            var pos = Position + Direction * Speed * moment;
            return new Rectangle((int)pos.X, (int)pos.Y, Hitbox.Width, Hitbox.Height);
        }
        #endregion
        #region Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Nothing is drawn before Initialize or after the fade-out.
            if (_state != TexteFlottantState.None)
            {
                base.Draw(spriteBatch);
            }
        }
        #endregion
        #endregion
    }
}
