/*
 * Draws a firefly companion that trails the player at an offset, bobs up and down, grows as an
 * enabled AI comes near, and shows the player's stored energies as orbs circling it with particle
 * trails. Update recomputes size, position, float offset, orb positions and arc transforms, and
 * Draw only reads them. Orb slot i is paired with particle generator i.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Glyph;

namespace Papyrus
{
	public class LucioleHUD : GameObject
	{
		private const float SizeSpeed = 0.0005f;
		private const float AmplitudeFlottement = 40f;
		private const float VitesseFlottement = 0.1f;

		private class EnergyEntity : Sprite
		{
		}

		private readonly Sprite _firstArc;
		private readonly Vector2 _firstArcOrigin;
		private readonly TransitionFloat _firstArcRotation;
		private readonly EnergyEntity[] _energyEntities;
		private readonly ParticleGenerator[] _particleGenerator;
		private readonly TransitionFloat _rotation;
		private readonly Sprite _secondArc;
		private readonly Vector2 _secondArcOrigin;
		private readonly TransitionFloat _secondArcRotation;
		private readonly Sprite _thirdArc;
		private readonly Vector2 _thirdArcOrigin;
		private readonly TransitionFloat _thirdArcRotation;
		private int _energyCount;
		private bool _isObscurite;
		private bool _mouvement;
		private Texture2D _particleBlack;
		private Texture2D _particleGreen;
		private Texture2D _particleWhite;
		private float _size;
		private float _sizeGoal;

		public Vector2 Flottement { get; set; }

		private Orientation Sens { get; set; }

		private Vector2 SensFlottement { get; set; }

		private Vector2 PosRelative
		{
			get
			{
				// Because == binds tighter than ^, the offset is on the left when facing left in
				// normal light and on the right in darkness, and the reverse when facing right.
				if (Sens == Orientation.Gauche ^ _isObscurite)
					return new Vector2(-250, -100);
				return new Vector2(250, -100);
			}
		}

		public override float Speed => 3f;

		/// <summary>
		/// Size 0 gives 0.2 and size 1 gives 1.0; for example, size 0.75 gives 0.8.
		/// </summary>
		public override float Scale => 0.2f + 0.8f * _size;

		public LightSource Light
		{
			// The light radius grows from 1000 to 4000 with size; size 0.75 gives 3250.
			get { return new LightSource(Center + Flottement, 1000 + _size * 3000); }
		}

		public void Initialize(Vector2 joueurCenter)
		{
			base.Initialize();
			_mouvement = true;
			// It starts on the opposite side of the player from its target, and because _mouvement
			// is set, the first updates glide it across.
			Center = joueurCenter - PosRelative;
			Scale = 0.3f;
			Flottement = Vector2.Zero;
			SensFlottement = Vector2.UnitY;

			_firstArc.Initialize();
			_firstArc.Origin = _firstArcOrigin;

			_secondArc.Initialize();
			_secondArc.Origin = _secondArcOrigin;

			_thirdArc.Initialize();
			_thirdArc.Origin = _thirdArcOrigin;

			for (var i = 0; i < _energyEntities.Length; i++)
			{
				_energyEntities[i] = new EnergyEntity();
				_energyEntities[i].Initialize();
			}

			for (var i = 0; i < _particleGenerator.Length; i++)
			{
				_particleGenerator[i] = new ParticleGenerator();
				_particleGenerator[i].Initialize();
			}
		}

		public override void LoadContent(ContentLibrary ressources)
		{
			LoadContent(ressources, "luciolehud");
			_firstArc.LoadContent(ressources, "luciolehud-first");
			_secondArc.LoadContent(ressources, "luciolehud-second");
			_thirdArc.LoadContent(ressources, "luciolehud-third");
			_particleWhite = ressources.GetTexture("luciolehud-particle-white");
			_particleBlack = ressources.GetTexture("luciolehud-particle-black");
			_particleGreen = ressources.GetTexture("luciolehud-particle-green");

			foreach (var entity in _energyEntities)
				entity.Texture = _particleWhite;

			foreach (var particle in _particleGenerator)
				particle.LoadContent(ressources);
		}

		public void Update(GameTime gameTime, Joueur perso, AI ai, bool obscurite)
		{
			_isObscurite = obscurite;
			if (ai.Enabled)
				_sizeGoal = 1 - (perso.Center - ai.Center).Length() / 4000;
			else
				_sizeGoal = 0;

			if (_sizeGoal < 0)
				_sizeGoal = 0;
			_size = _size.Transition(_sizeGoal, SizeSpeed, gameTime);

			Sens = perso.Orientation;
			Destination = perso.Center + PosRelative;

			if (_mouvement)
				Center = Center.Transition(Destination, Speed, gameTime);
			base.Update(gameTime);

			// Moves 0.1 pixels per millisecond along Y and reverses once past ±40, so one sweep
			// between the bounds takes about 800 ms.
			Flottement += SensFlottement * VitesseFlottement * (float) gameTime.ElapsedGameTime.TotalMilliseconds;
			if (Flottement.Y > AmplitudeFlottement || Flottement.Y < -AmplitudeFlottement)
				SensFlottement *= -1;

			_energyCount = perso.StockEnergie.Count;

			_rotation.Update(gameTime);
			// Runs from -2π toward 2π over 10000 ms; whenever the value passes 0, the elapsed time
			// is wound back by 5000 ms so the orbit keeps turning.
			if (_rotation > 0)
				_rotation.ElapsedTime -= _rotation.Duration / 2;

			for (var i = 0; i < _energyEntities.Length; i++)
			{
				var energyEntity = _energyEntities[i];
				// Slots past the stored count keep their previous texture and are still positioned,
				// but neither they nor their trails are drawn.
				if (i < _energyCount)
				{
					var energy = perso.StockEnergie[i];
					switch (energy.Type)
					{
						case TypeEnergie.Blanche:
							energyEntity.Texture = _particleWhite;
							break;
						case TypeEnergie.Noir:
							energyEntity.Texture = _particleBlack;
							break;
						case TypeEnergie.Bouclier:
							energyEntity.Texture = _particleGreen;
							break;
					}
				}
				// At Scale 1 this point sits Hitbox.Height/2 - 10 above the centre; at Scale 0.2
				// it sits a further 48 pixels out.
				var firstVecteur = Center.Substract(0,
					Hitbox.Height / 2 + (1 - Scale) * 60 - 10);
				// Orbs are spaced evenly by the stored count; with 3 energies they sit 120° apart.
				// With a count of 0 they are spaced as for one.
				var matrix = Matrix.CreateRotationZ(i * MathHelper.TwoPi / Math.Max(_energyCount, 1) + _rotation);
				// The offset is rotated about Center, then shifted by the float offset so the orbs
				// bob with the body.
				energyEntity.Center = Vector2.Transform(firstVecteur - Center, matrix) + Center + Flottement;
				energyEntity.Update(gameTime);
			}

			for (var i = 0; i < _particleGenerator.Length; i++)
			{
				_particleGenerator[i].Referential = Center + Flottement;
				// Each trail gets its orb's position relative to the floating centre, and
				// particles are drawn at Referential plus that, so the whole trail moves with the
				// body.
				_particleGenerator[i].Update(gameTime, _energyEntities[i].Center - (Center + Flottement));
			}

			// Origin times Scale is added so each arc's pivot lands on the same point of the body
			// at any scale.
			_firstArc.Position = Position + Flottement + _firstArcOrigin * Scale;
			_secondArc.Position = Position + Flottement + _secondArcOrigin * Scale;
			_thirdArc.Position = Position + Flottement + _thirdArcOrigin * Scale;

			_firstArc.Scale = Scale;
			_secondArc.Scale = Scale;
			_thirdArc.Scale = Scale;

			_firstArc.Rotation = _firstArcRotation.Update(gameTime);
			// The arcs sweep 0 to 4π and are wound back half a duration once past 2π; durations of
			// 10, 8 and 6 seconds make them spin at different rates.
			if (_firstArcRotation > MathHelper.TwoPi)
				_firstArcRotation.ElapsedTime -= _firstArcRotation.Duration/2;

			_secondArc.Rotation = _secondArcRotation.Update(gameTime);
			if (_secondArcRotation > MathHelper.TwoPi)
				_secondArcRotation.ElapsedTime -= _secondArcRotation.Duration / 2;

			_thirdArc.Rotation = _thirdArcRotation.Update(gameTime);
			if (_thirdArcRotation > MathHelper.TwoPi)
				_thirdArcRotation.ElapsedTime -= _thirdArcRotation.Duration / 2;
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// The float offset is added here too, keeping the body aligned with its arcs, orbs and
			// trails.
			spriteBatch.Draw(Texture, PositionScreen + Flottement, RectangleSource,
				Color * Opacity, Rotation,
				Origin, Scale, SpriteEffect, 0);

			_firstArc.Draw(spriteBatch);
			_secondArc.Draw(spriteBatch);
			_thirdArc.Draw(spriteBatch);

			// Take stops at the array length, so counts above five draw five orbs and a count of 0
			// draws none.
			foreach (var entity in _energyEntities.Take(_energyCount))
				entity.Draw(spriteBatch);

			foreach (var particle in _particleGenerator.Take(_energyCount))
				particle.Draw(spriteBatch);
		}

		public LucioleHUD()
		{
			_energyEntities = new EnergyEntity[5];
			_firstArc = new Sprite();
			_firstArcOrigin = new Vector2(133, 131);
			_firstArcRotation = new TransitionFloat
			{
				End = MathHelper.TwoPi * 2,
				Start = 0,
				Duration = 10000
			};
			_particleGenerator = new ParticleGenerator[5];
			_rotation = new TransitionFloat
			{
				End = MathHelper.TwoPi,
				Start = -MathHelper.TwoPi,
				Duration = 10000
			};
			_secondArc = new Sprite();
			_secondArcOrigin = new Vector2(132, 112);
			_secondArcRotation = new TransitionFloat
			{
				End = MathHelper.TwoPi * 2,
				Start = 0,
				Duration = 8000
			};
			_thirdArc = new Sprite();
			_thirdArcOrigin = new Vector2(124, 116);
			_thirdArcRotation = new TransitionFloat
			{
				End = MathHelper.TwoPi * 2,
				Start = 0,
				Duration = 6000
			};
			_energyCount = 5;
		}
	}
}
