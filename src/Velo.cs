/*
 * Runs a player riding a bicycle, drawn from separate wheel, pedal, frame, foot and rider sprites.
 * HandleInputPlayer sets a direction and an orientation. Each Update ramps speed up while a
 * direction is set and drops it to zero otherwise. Update then spins wheels and pedals in the
 * facing direction and pauses or runs the pedalling animation. It clears the direction at the end,
 * so input must set it again every frame to keep moving. Draw layers the parts and mirrors each
 * offset with ReflectPosRelative when the sprite is flipped.
 */
using System;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
	public class Velo : Joueur
	{
		#region Property

		public override bool IsFatigue { get { return false; } }

		/// <summary>
		/// Speed eases towards 2 at a rate of 0.001, passed to Transition together with the frame
		/// time.
		/// </summary>
		private const float SpeedMax = 2f;
		private const float SpeedSpeed = 0.001f;

		public const int EnergieMax = 5;

		public float RotationRoue { get; set; }
		/// <summary>
		/// The wheel turns π/1000 × Speed radians per elapsed millisecond. At the top speed of 2
		/// that is 2π per 1000 ms, one turn per second, and the pedals at half rate take two
		/// seconds.
		/// </summary>
		private float RotationRoueSpeed { get { return MathHelper.Pi / 1000 * Speed; } }

		public float RotationPedale { get; set; }
		private float RotationPedaleSpeed { get { return RotationRoueSpeed / 2f; } }

		protected override Rectangle CollisionMask
		{
			get
			{
				// The box runs from the origin to the front wheel's centre plus half the wheel
				// texture, which covers the far edge of that wheel.
				return new Rectangle(0, 0, (int)(m_posRoue1.X + m_roue.Width / 2f), (int)(m_posRoue1.Y + m_roue.Height / 2f));
			}
		}

		/// <summary>
		/// Milliseconds per frame of the pedalling animation's 16 frames, 0 to 15.
		/// </summary>
		private static int AnimationPedalerIntervalle { get { return 65; } }

		#endregion

		#region Fields

		private Texture2D m_foot;
		private Texture2D m_pedale;
		private Texture2D m_roue;
		private Texture2D m_velo;

		/// <summary>
		/// These are the pivots for the pedals and wheels, so those parts rotate about their own
		/// centres.
		/// </summary>
		private readonly Vector2 m_originePedale = new Vector2(32, 32);
		private readonly Vector2 m_origineRoue = new Vector2(86);
		private readonly Vector2 m_posJum1 = new Vector2(180, 0);
		private readonly Vector2 m_posPedale1 = new Vector2(455, 429);
		private readonly Vector2 m_posPedale2 = new Vector2(221, 429);
		private readonly Vector2 m_posRoue1 = new Vector2(601, 424);
		private readonly Vector2 m_posRoue2 = new Vector2(86, 424);
		private readonly Vector2 m_posVelo = new Vector2(75, 223);

		#endregion

		public Velo()
			: base(EnergieMax)
		{
			Animations.Add("pedaler", new Animation(0, 15, AnimationPedalerIntervalle, true));
		}

		public override void LoadContent(ContentLibrary ressources)
		{
			base.LoadContent(ressources, "velo-jem", 4, 4);

			m_velo = ressources.GetTexture("velo");
			m_roue = ressources.GetTexture("velo-roue");

			m_pedale = ressources.GetTexture("velo-pedale");
			m_foot = ressources.GetTexture("velo-foot");
		}

		public override void Update(GameTime gameTime, Niveau lvl, AI ai, TriggerManager triggers, bool obscurite)
		{
			// Without a direction, speed drops straight to zero rather than easing down.
			Speed = (Direction != Vector2.Zero ? Speed.Transition(SpeedMax, SpeedSpeed, gameTime) : 0);

			// The modulo only limits the step added in one frame. The stored angle itself keeps
			// growing or shrinking.
			var speed = (float)(RotationRoueSpeed * gameTime.ElapsedGameTime.TotalMilliseconds % (Math.PI * 2));
			RotationRoue += Orientation == Orientation.Right ? speed : -speed;

			speed = (float)(RotationPedaleSpeed * gameTime.ElapsedGameTime.TotalMilliseconds % (Math.PI * 2));
			RotationPedale += Orientation == Orientation.Right ? speed : -speed;

			// The pedalling animation plays only while moving, and its interval is set again each
			// frame.
			if (Speed > 0)
			{
				Animations["pedaler"].IsPause = false;
				Animations["pedaler"].SetAllIntervals(AnimationPedalerIntervalle);
			}
			else Animations["pedaler"].IsPause = true;

			base.Update(gameTime, lvl, ai, triggers, obscurite);

			// Clearing the direction after the base update means the bike stops unless
			// HandleInputPlayer sets a direction again before the next Update.
			Direction = Vector2.Zero;
		}

		/// <summary>
		/// This overload repeats the same speed, rotation and animation steps for updates that have
		/// no level context.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			Speed = (Direction != Vector2.Zero ? Speed.Transition(SpeedMax, SpeedSpeed, gameTime) : 0);

			var speed = (float)(RotationRoueSpeed * gameTime.ElapsedGameTime.TotalMilliseconds % (Math.PI * 2));
			RotationRoue += Orientation == Orientation.Right ? speed : -speed;

			speed = (float)(RotationPedaleSpeed * gameTime.ElapsedGameTime.TotalMilliseconds % (Math.PI * 2));
			RotationPedale += Orientation == Orientation.Right ? speed : -speed;

			if (Speed > 0)
			{
				Animations["pedaler"].IsPause = false;
				Animations["pedaler"].SetAllIntervals(AnimationPedalerIntervalle);
			}
			else Animations["pedaler"].IsPause = true;

			base.Update(gameTime);

			Direction = Vector2.Zero;
		}

		protected override void UpdateAnimation(GameTime gameTime)
		{
			base.UpdateAnimation(gameTime);

			// Forces the pedalling animation after the base update, whatever animation the base
			// update chose.
			ChangeAnimation("pedaler");
		}

		public override void HandleInputPlayer(InputManager input)
		{
			// Left is checked first, so holding both keys moves the bike left. With neither key
			// held, the direction stays as the last Update left it, which is zero.
			if (input.IsActionPressed("Left"))
			{
				Direction = -Vector2.UnitX;
				Orientation = Orientation.Left;
			}
			else if (input.IsActionPressed("Right"))
			{
				Direction = Vector2.UnitX;
				Orientation = Orientation.Right;
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Parts are drawn back to front: foot, both wheels, frame, both pedals, and the rider
			// last. The foot and the rider share the current animation frame and the same offset.
			spriteBatch.Draw(m_foot, PositionScreen + ReflectPosRelative(m_posJum1, RectangleSource.Width), RectangleSource, Color * Opacity, Rotation, Origin, Scale, SpriteEffect, 0);
			spriteBatch.Draw(m_roue, PositionScreen + ReflectPosRelative(m_posRoue1), null, Color * Opacity, RotationRoue, m_origineRoue, Scale, SpriteEffect, 0);
			spriteBatch.Draw(m_roue, PositionScreen + ReflectPosRelative(m_posRoue2), null, Color * Opacity, RotationRoue, m_origineRoue, Scale, SpriteEffect, 0);
			spriteBatch.Draw(m_velo, PositionScreen + ReflectPosRelative(m_posVelo, m_velo.Width), null, Color * Opacity, Rotation, Origin, Scale, SpriteEffect, 0);
			spriteBatch.Draw(m_pedale, PositionScreen + ReflectPosRelative(m_posPedale1), null, Color * Opacity, RotationPedale, m_originePedale, Scale, SpriteEffect, 0);
			spriteBatch.Draw(m_pedale, PositionScreen + ReflectPosRelative(m_posPedale2), null, Color * Opacity, RotationPedale, m_originePedale, Scale, SpriteEffect, 0);
			spriteBatch.Draw(TextureSplit[TextureTarget], PositionScreen + ReflectPosRelative(m_posJum1, RectangleSource.Width), RectangleSource, Color * Opacity, Rotation, Origin, Scale, SpriteEffect, 0);
		}

		/// <summary>
		/// Mirrors an offset inside the hitbox for a flipped sprite. Wheels and pedals pass no
		/// size, because they are drawn about their centres and only the anchor needs mirroring.
		/// Sprites drawn from a corner subtract their width so that the far edge lands where the
		/// near edge was. With a hitbox width of 700 and an offset of 75 for a 500-wide part, a
		/// horizontal flip gives 700 − 75 − 500 = 125.
		/// </summary>
		public Vector2 ReflectPosRelative(Vector2 v, int size = 0)
		{
			if (SpriteEffect == SpriteEffects.FlipHorizontally) return new Vector2(Hitbox.Width - v.X - size, v.Y);
			if (SpriteEffect == SpriteEffects.FlipVertically) return new Vector2(v.X, Hitbox.Height - v.Y - size);

			return v;
		}
	}
}
