/*
 * Emits a particle every 5 ms at the given position and spreads each frame's particles along the
 * path from the last spawn point, so trails stay continuous at any frame rate. Particles are
 * dropped once their lifetime ends, and Referential is pushed to all live ones.
 */
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
	public class ParticleGenerator
	{
		private readonly List<Particle> _particle = new List<Particle>();
		private readonly Period _periodApparition = new Period(5);
		private Vector2 _oldCenter;
		private Vector2 _referential;
		private Texture2D _textureParticle;

		public bool Actif { get; set; }

		public Vector2 Referential
		{
			get { return _referential; }
			set
			{
				_referential = value;
				foreach (var particle in _particle)
					particle.Referential = _referential;
			}
		}

		public ParticleGenerator()
		{
			Actif = true;
		}

		public void Initialize()
		{
			Actif = true;
			_particle.Clear();
			_periodApparition.Init();
		}

		public void LoadContent(ContentLibrary ressources)
		{
			_textureParticle = ressources.GetTexture("luciolehud-particle-white");
			foreach (var particle in _particle)
				particle.Texture = _textureParticle;
		}

		public void Update(GameTime gameTime, Vector2 center)
		{
			// Reports how many 5 ms intervals passed this frame; one particle is spawned for each.
			if (_periodApparition.Update(gameTime, out int nbParticuleToCreate))
				for (var i = 0; i < nbParticuleToCreate; i++)
				{
					var part = new Particle
					{
						Referential = Referential,
						Texture = _textureParticle
					};

					float elapsedMillis, timeElapsed;
					// A zero _oldCenter means there is no previous spawn point, as on the first
					// frame, so the particle appears at center with no age.
					if (_oldCenter != Vector2.Zero)
					{
						elapsedMillis = gameTime.ElapsedGameTime.Milliseconds;
						// Example: with a 16 ms frame, 3 particles and 1 ms left, particle 1 gets
						// 16/3 + 1 = 6.3 ms, a lerp factor of 0.40, and starts 6.3 ms old.
						timeElapsed = elapsedMillis*(i/(float) nbParticuleToCreate) + _periodApparition.TimeLeft;
						part.Initialize(Vector2.Lerp(_oldCenter, center, timeElapsed/elapsedMillis), timeElapsed);
					}
					else
					{
						part.Initialize(center, 0);
					}

					_particle.Add(part);
				}

			for (var i = 0; i < _particle.Count; i++)
			{
				_particle[i].Update(gameTime);
				if (_particle[i].LifeTime.IsEnd)
				{
					_particle.RemoveAt(i);
					// Steps back so the element that shifted into slot i is not skipped.
					i--;
				}
			}

			if (_particle.Count > 0)
				_oldCenter = _particle[_particle.Count - 1].Center;
		}


		public void Draw(SpriteBatch spriteBatch)
		{
			if (!Actif) return;

			foreach (var particle in _particle)
				particle.Draw(spriteBatch);
		}
	}
}
