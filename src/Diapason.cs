/*
 * While the inherited Active flag is on, the object shows its active animation and spawns a wave
 * sprite each time its 1000 period elapses. Each wave fades from opacity 1 to 0 and grows from
 * scale 0 to 3 over 1000 ms, then is removed. Waves keep updating after deactivation, so waves
 * already emitted still finish. VerifZonage and VerifAction always return false, so the player
 * cannot act on it directly.
 */
using Glyph;
using Glyph.Transition;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Papyrus
{
    public class Diapason : SwitchObject
    {
        #region Classe externe

        /// <summary>
        /// Opacity and Scale are driven by two transitions with the same Duration, so a wave
        /// vanishes just as it reaches full size. IsEnd follows only the opacity transition.
        /// </summary>
        private class OndeDiapason : Sprite
        {
            private const float Duration = 1000; // ms

            // ref readonly
            private readonly TransitionFloat _transitionOpacite, _transitionScale;

            /// <summary> Opacité à 0 </summary>
            public bool IsEnd { get { return _transitionOpacite.IsEnd; } }

            #region Surcharges

            public override Vector2 Origin
            {
                // Using half the source size as the origin makes Position the wave's center, so
                // the wave grows evenly around the point given to Initialize.
                get { return RectangleSource.Size().ToVector2() / 2; }
            }
            #endregion

            public void Initialize(float x, float y)
            {
                base.Initialize();

                Position = new Vector2(x, y);
                // Scale starts at 0, so the wave has no size until the first Update advances the
                // transitions.
                Scale = 0f;
            }

            public override void LoadContent(ContentLibrary ressources)
            {
                base.LoadContent(ressources, "diapason_onde");
            }

            public override void Update(GameTime gameTime)
            {
                Opacity = _transitionOpacite.Update(gameTime);
                Scale = _transitionScale.Update(gameTime);
            }

            public OndeDiapason()
            {
                _transitionOpacite =
                    new TransitionFloat(new BezierFunction(1f, 0f, 1 / 2f, 1f))
                    {
                        Duration = Duration,
                        Start = 1f,
                        End = 0f
                    };

                _transitionScale =
                    new TransitionFloat(BezierFunction.Ease)
                    {
                        Duration = Duration,
                        Start = 0f,
                        End = 3f
                    };
            }
        }
        #endregion

        #region Surcharges

        #region GameObject
        public override Vector2 Position
        {
            get
            {
                // Position is derived from the grid cell rather than stored. For Case (3, 4) and a
                // CaseSize s, X is 3s - 50 and Y is (int)(1.5s).
                return new Vector2(Case.X * PapyrusGame.CaseSize - 50, (int)((Case.Y - 2.5) * PapyrusGame.CaseSize));
            }
        }
        #endregion
        #endregion

        #region Attributs

        // ref readonly
        private readonly List<OndeDiapason> _ondes;

        private Texture2D _textureOnde;

        private readonly Period _periodEntreOndes = new Period(1000);

        #endregion

        public Diapason()
        {
            _ondes = new List<OndeDiapason>();

            Animations.Add("inactif", new Animation(0));
            Animations.Add("activity", new Animation(1, 16, 65, true));

            CurrentAnimation = "inactif";
        }

        /// <summary>
        /// Forwards to LinkedObject.Initialize, which expects the cell coordinates last.
        /// </summary>
        public void Initialize(int x, int y, bool active = false, int canal = 0, bool invertedSignal = false)
        {
            base.Initialize(active, canal, invertedSignal, x, y);
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "diapason", 17, 1);

            // The wave texture is fetched once here and assigned to every new wave in Update.
            _textureOnde = ressources.GetTexture("diapason-onde");
        }

        public override bool VerifZonage(PlatformCharacter perso,GameTime gameTime)
        {
            return false;
        }

        public override bool VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
        {
            return false;
        }

        public override void Update(GameTime gameTime)
        {
            base.CurrentAnimation = Active ? "activity" : "inactif";
            base.Update(gameTime);

            // While inactive, a period that has not ended is put through InitFromEnd, so its state
            // on reactivation is set here rather than left where it stopped.
            if (!Active && !_periodEntreOndes.IsEnd)
                _periodEntreOndes.InitFromEnd();

            for (int i = 0; i < _ondes.Count; i++)
            {
                _ondes[i].Update(gameTime);
                // Stepping the index back after the removal keeps the next wave from being skipped.
                if (_ondes[i].IsEnd) _ondes.RemoveAt(i--);
            }

            // Waves were already advanced above, so existing ones still fade after deactivation. A
            // new wave needs both Active and an elapsed period.
            if (!Active || !_periodEntreOndes.Update(gameTime))
                return;

            OndeDiapason onde = new OndeDiapason();

            // The wave is centered on the middle of the current source rectangle, measured from
            // Position.
            onde.Initialize(Position.X + (RectangleSource.Width / 2f), Position.Y + (RectangleSource.Height / 2f));
            onde.Texture = _textureOnde;

            _ondes.Add(onde);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Waves are drawn after the base sprite, in spawn order.
            base.Draw(spriteBatch);

            foreach (OndeDiapason onde in _ondes)
                onde.Draw(spriteBatch);
        }
    }
}
