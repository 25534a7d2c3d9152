/*
 * A sparkle that drifts in a fixed random direction at 0.02 units per millisecond and fades from
 * opacity 0.5 to 0 over LifeMax, after which its owner removes it.
 */
using Glyph;
using Microsoft.Xna.Framework;
using System;

namespace Papyrus
{
    public class Paillettes
    {
        private const float Speed = .02f;
        public const double LifeMax = 7000;
        private readonly double _angle;
        // Shared, so sparkles created in the same frame don't all take the same time-seeded angle.
        private static readonly Random Random = new Random();

        public Vector2 Position { get; set; }

        public double Life { get; set; }

        public float Opacity
        {
            get { return (float)(1 - (Life / LifeMax)) / 2; }
        }

        private Vector2 Dir
        {
            get { return new Vector2((float)Math.Cos(_angle), (float)Math.Sin(_angle)); }
        }

        public Paillettes(Vector2 depart)
        {
            Position = depart;
            Life = 0;

            // The angle lies between π/3 and 2π/3, so the Y step is at least √3/2 of the speed and
            // the X step stays within ±0.5 of it; over 7000 ms a sparkle travels 140 units.
            _angle = MathHelper.Pi/3 + (MathHelper.Pi/3)*Random.NextDouble();
        }

        public void Update(GameTime gameTime)
        {
            Position += Dir * Speed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            Life += gameTime.ElapsedGameTime.TotalMilliseconds;
        }
    }
}
