/*
 * A non-player character with a single unit of energy that stands still or walks in a straight
 * horizontal line. Initialize places it, adds its energy, sets its facing and turns that facing
 * into a direction. Update moves Opacity toward a goal chosen from the remaining energy, runs the
 * base movement, stops the clone on a side wall and then asks the level to check targeting against
 * it. UpdateAnimation chooses falling, landing, walking or idle from ground contact and horizontal
 * direction.
 */
using Glyph;
using Glyph.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Papyrus
{
    public class Clone : EnergiePerso
    {
        private const float OpaciteSpeed = 0.001f;
        public const int EnergieMax = 1;

        /// <summary>
        /// Always reports fatigue, whatever energy is left.
        /// </summary>
        public override bool IsFatigue
        {
            get { return true; }
        }

        protected override Rectangle CollisionMask
        {
            get { return new Rectangle(218, 20, 73, 451); }
        }

        /// <summary>
        /// Maps energy count to a target opacity: 0 gives 0, 1 gives 0.2, and two or more give 1.
        /// Update moves Opacity toward this value.
        /// </summary>
        private float OpaciteGoal
        {
            get 
            {
                switch (StockEnergie.Count)
                {
                    case 0:
                        return 0f;
                    case 1:
                        return 0.2f;
                    default:
                        return 1f;
                }
            }
        }

        public Clone()
            : base(EnergieMax)
        {
            Animations.Add("attente", new Animation(new[] {0, 1, 2, 1}, new[] {2000, 65, 65, 65}, true));
            Animations.Add("marche", new Animation(16, 31, 65, true));
            Animations.Add("chute", new Animation(34, 35, 65, true));
            Animations.Add("reception", new Animation(38, 100));
            CurrentAnimation = "attente";
        }

        public void Initialize(int x, int y, int couche, Orientation sens)
        {
            base.Initialize(x, y, couche);
            StockEnergie.Add(Energie.Blanche, EnergieMax);
            Orientation = sens;
            // Starts at the one-unit goal, so a clone spawned with one unit does not fade in.
            Opacity = 0.2f;
            Speed = 0.4f;
            Color = Color.Gray;

            // Any orientation other than Left or Right leaves Direction as it was.
            switch (Orientation)
            {
                case Orientation.Right:
                    Direction = Vector2.UnitX;
                    break;
                case Orientation.Left:
                    Direction = -Vector2.UnitX;
                    break;
            }
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            LoadContent(ressources, "jem", 4, 8);
        }

        public override void Update(GameTime gameTime, Niveau lvl)
        {
            Opacity = Opacity.Transition(OpaciteGoal, OpaciteSpeed, gameTime);
            base.Update(gameTime, lvl);

            // si il y a une collision frontale, le clone ne bouge plus
            if(Collision.IsWallLeft || Collision.IsWallRight)
                Direction = Vector2.Zero;

            // Runs after the wall check, so targeting sees the clone's final position for this
            // frame.
            lvl.VerifCiblage(this, gameTime);
        }

        protected override void UpdateAnimation(GameTime gameTime)
        {
            base.UpdateAnimation(gameTime);
            if (!OnGround)
                ChangeAnimation("chute");
            else
            {
                // A clone that was falling and now touches the ground switches to the landing
                // animation before walking or idle are considered.
                if (CurrentAnimation == "chute")
                {
                    ChangeAnimation("reception");
                }
                else if (Math.Abs(Direction.X) > float.Epsilon)
                {
                    ChangeAnimation("marche");
                }
                else
                {
                    ChangeAnimation("attente");
                }
            }
        }
    }
}
