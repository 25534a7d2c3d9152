/*
 * Displays a music note inside a bubble sprite that pops in, bobs up and down and travels linearly
 * toward its destination. Update flips a ping-pong vertical offset at each end, grows the scale,
 * moves the object, then lets the base advance the animation. PositionScreen adds the offset, so
 * the note and the bubble bob together. When the burst animation finishes, the object returns to
 * its still frame and becomes fully transparent.
 */
#region Using Statements

using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion

namespace Papyrus.ParticuleEngine
{
    public class BulleMusicale : GameObject
    {
        #region Graphics

        private Texture2D _note;

        #endregion

        private readonly TransitionVector2 _flottement;
        private readonly TransitionFloat _transitionScale;

        private bool _reverseFlottement;

        /// <summary>
        /// Scale comes only from the transition, growing from 0 to 0.5 over 500 ms after each
        /// Initialize.
        /// </summary>
        public override float Scale
        {
            get { return _transitionScale; }
        }

        public override float Speed
        {
            get { return 1; }
        }

        public override Vector2 PositionScreen
        {
            get { return base.PositionScreen + _flottement; }
        }

        public BulleMusicale()
        {
            // Vertical bob between -100 and +100 over 1500 ms per leg. Update reverses the
            // direction each time a leg ends, so a full cycle takes 3000 ms.
            _flottement = new TransitionVector2(BezierFunction.EaseInOut)
                                             {
                                                 Start = new Vector2(0,-100),
                                                 End = new Vector2(0, 100),
                                                 Duration = 1500,
                                             };
            _transitionScale = new TransitionFloat(BezierFunction.Ease)
                                                      {
                                                          Start = 0,
                                                          End = 0.5f,
                                                          Duration = 500,
                                                      };

            // Frames 1 to 4 of the 5 by 1 sheet play once at 65 ms each, so the burst lasts about
            // 260 ms.
            Animations.Add("eclate", new Animation(1, 4, 65, false));
            Animations.Add("normal", new Animation(0));
        }

        public override void Initialize()
        {
            base.Initialize();
            // Restarting the scale on each Initialize makes a reused bubble pop in again from
            // zero.
            _transitionScale.Reset(false);
            ChangeAnimation("normal");
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "music-bulle", 5, 1);
            _note = ressources.GetTexture("music-note");
        }

        public override void Update(GameTime gameTime)
        {
            if(_flottement.IsEnd)
            {
                _reverseFlottement = !_reverseFlottement;
            }
            _flottement.Update(gameTime, _reverseFlottement);

            _transitionScale.Update(gameTime);

            ToDestinationLinear(gameTime);

            base.Update(gameTime);
        }

        protected override void UpdateAnimation(GameTime gameTime)
        {
            base.UpdateAnimation(gameTime);
            
            // Hiding through Opacity keeps the object alive. Its note is drawn with the same
            // opacity, so both vanish together.
            if(Animations[CurrentAnimation].IsEnd)
            {
                ChangeAnimation("normal");
                Opacity = 0;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The note shares the bubble's rotation, origin, scale and opacity, and it is queued
            // before base.Draw, so in deferred order the base sprite layers over it.
            spriteBatch.Draw(_note, PositionScreen, null, Color * Opacity, Rotation, Origin, Scale, SpriteEffect, 0);
            
            base.Draw(spriteBatch);
        }
    }
}
