// Stand-in for the Glyph engine: an animated sprite that moves by Direction at Speed (px/ms) and can head for a Destination.
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class GameObject : AnimSprite
    {
        public virtual float Speed { get; set; }

        // Parallax depth: 0 is the play layer, below 0 farther and slower.
        public float Depth { get; set; }

        // Where Center goes with ToDestinationLinear.
        [XmlIgnore]
        public Vector2 Destination { get; set; }

        [XmlIgnore]
        public virtual Orientation Orientation { get; set; }

        public override SpriteEffects SpriteEffect =>
            Orientation == Orientation.Left ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

        // Shifted by Depth times the camera's top-left corner.
        public override Vector2 PositionScreen =>
            Depth == 0 ? Position : Position - Depth * (Camera.Center - Resolution.VirtualSize / 2f / Camera.Zoom);

        public virtual void HandleInput(InputManager input)
        {
        }

        // Points Direction at Destination; once it is within this frame's step, puts Center on it,
        // stops and returns true. Update does the moving.
        public bool ToDestinationLinear(GameTime gameTime)
        {
            Vector2 way = Destination - Center;
            float distance = way.Length();
            if (distance <= Speed * (float)gameTime.ElapsedGameTime.TotalMilliseconds)
            {
                if (distance > 0)
                    Center = Destination;
                Direction = Vector2.Zero;
                return true;
            }
            Direction = way / distance;
            return false;
        }

        public override void Update(GameTime gameTime)
        {
            if (Direction != Vector2.Zero)
                Position += Direction * Speed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            base.Update(gameTime);
        }
    }
}
