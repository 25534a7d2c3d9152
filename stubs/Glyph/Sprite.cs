// Stand-in for the Glyph engine: a texture drawn at a position, with origin, rotation, scale, colour and opacity.
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class Sprite
    {
        public Sprite()
        {
            Asset = "";
            Opacity = 1;
            Scale = 1;
            Color = Color.White;
        }

        public string Asset { get; set; }

        [XmlIgnore]
        public Texture2D Texture { get; set; }

        public virtual Vector2 Position { get; set; }
        public virtual Vector2 Origin { get; set; }
        public virtual float Rotation { get; set; }
        public virtual float Scale { get; set; }
        public float Opacity { get; set; }

        [XmlIgnore]
        public virtual Color Color { get; set; }

        [XmlIgnore]
        public Vector2 Direction { get; set; }

        // Centre of the Hitbox in whole pixels, as Rectangle.Center, kept to the fraction of Position so that setting it reads back the same.
        [XmlIgnore]
        public Vector2 Center
        {
            get { return Position + CenterOffset; }
            set { Position = value - CenterOffset; }
        }

        Vector2 CenterOffset
        {
            get
            {
                Rectangle hitbox = Hitbox;
                Vector2 position = Position;
                return new Vector2(hitbox.X + hitbox.Width / 2 - (int)position.X, hitbox.Y + hitbox.Height / 2 - (int)position.Y);
            }
        }

        public virtual SpriteEffects SpriteEffect => SpriteEffects.None;

        public virtual Rectangle RectangleSource => Texture == null ? Rectangle.Empty : Texture.Bounds;

        public virtual Vector2 PositionScreen => Position;

        // The drawn frame at Position, less the scaled Origin.
        public virtual Rectangle Hitbox
        {
            get
            {
                Rectangle source = RectangleSource;
                Vector2 topLeft = Position - Origin * Scale;
                return new Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(source.Width * Scale), (int)(source.Height * Scale));
            }
        }

        internal virtual Texture2D DrawnTexture => Texture;

        public virtual void Initialize()
        {
            Opacity = 1;
            Scale = 1;
            Rotation = 0;
            Color = Color.White;
        }

        public virtual void LoadContent(ContentLibrary ressources)
        {
            if (!string.IsNullOrEmpty(Asset))
                Texture = ressources.GetTexture(Asset);
        }

        public virtual void LoadContent(ContentLibrary ressources, string asset)
        {
            Asset = asset;
            Texture = ressources.GetTexture(asset);
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            Texture2D texture = DrawnTexture;
            if (texture != null)
                spriteBatch.Draw(texture, PositionScreen, RectangleSource, Color * Opacity, Rotation, Origin, Scale, SpriteEffect, 0);
        }
    }
}
