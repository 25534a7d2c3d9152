/*
 * Draws a looping animated shield with two counter-rotating overlay layers around a Jumelle, but
 * only while that Jumelle's energy stock reports the shield active. Update must run each frame
 * before Draw: it copies the activity flag, recenters the shield and its overlays, spins the
 * overlays and advances the animation. Draw skips everything while the flag is off.
 */
#region Using Statements
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Papyrus.ParticuleEngine;
#endregion

namespace Papyrus
{
    internal class Bouclier : AnimSprite
    {
        private readonly Sprite _calque1, _calque2;
        private bool _actif;

        public Bouclier()
        {
            _actif = false;

            _calque1 = new Sprite();
            _calque2 = new Sprite();

            // Fifteen frames (0 to 14, matching the 5 by 3 sheet loaded below): the first is held
            // 2000 ms and the rest 100 ms each, so one loop lasts 3400 ms.
            Animations.Add("normal", new Animation(0, 14, new[] { 2000, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100}, true));
            CurrentAnimation = "normal";
        }

        public override void Initialize()

        {
            base.Initialize();

            _calque1.Initialize();
            _calque2.Initialize();
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "bouclier", 5, 3);

            _calque1.LoadContent(ressources, "bouclier_sub");
            _calque1.Origin = _calque1.Texture.Size() / 2;

            _calque2.LoadContent(ressources, "bouclier_up");
            _calque2.Origin = _calque2.Texture.Size() / 2;
        }

        public void Update(GameTime gameTime, Jumelle jumelle)
        {
            _actif = jumelle.StockEnergie.BouclierActive;

            if(!_actif)
            {
                return;
            }

            Center = jumelle.Center;

            // With Origin at half the texture size, adding it keeps each overlay spinning about
            // its own center while lined up with the shield's Position.
            _calque1.Position = Position + _calque1.Origin;
            _calque2.Position = Position + _calque2.Origin;

            // Spin is scaled by elapsed milliseconds: a 16 ms frame turns the lower layer by
            // +0.024 and the upper one by -0.016.
            _calque1.Rotation += 0.0015f * gameTime.ElapsedGameTime.Milliseconds;
            _calque2.Rotation -= 0.001f * gameTime.ElapsedGameTime.Milliseconds;

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if(!_actif)
            {
                return;
            }

            base.Draw(spriteBatch);
            _calque1.Draw(spriteBatch);
            _calque2.Draw(spriteBatch);
        }
    }
}
