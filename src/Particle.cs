/*
 * One trail dot that stays at a fixed position relative to a moving reference point and shrinks
 * linearly to nothing over a 400 ms lifetime.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class Particle : Sprite
    {
	    private Vector2 _initCenter;

		public Period LifeTime { get; set; }

		public Vector2 Referential { get; set; }

		public Particle()
		{
			LifeTime = new Period(400);
		}

		public override void Initialize()
		{
			LifeTime.Init();
			base.Initialize();
		}

		public void Initialize(Vector2 initCenter, float initLifeTime)
		{
			Initialize();
			_initCenter = initCenter;
			// Pre-ages the particle: with 100 ms already elapsed, it is born at Scale 0.75.
			LifeTime.Update(initLifeTime);
			RefreshValues();
		}

		public override void Update(GameTime gameTime)
		{
			LifeTime.Update(gameTime);
			RefreshValues();
			base.Update(gameTime);
		}

		private void RefreshValues()
		{
			var percent = LifeTime.ElapsedTime/LifeTime.Interval;
			Scale = 1 - percent;
			Center = _initCenter;
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			if (Texture != null)
				spriteBatch.Draw(Texture, Referential + PositionScreen, null, Color*Opacity, Rotation,
					Origin, Scale, SpriteEffect, 0);
	    }
    }
}
