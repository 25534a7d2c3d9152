// Stand-in for the Glyph engine: a rectangular solid or trigger zone saved in level files.
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class Surface
    {
        private Texture2D _texture;

        public Vector2 Position { get; set; }
        public Vector2 Size { get; set; }
        public float Layer { get; set; }

        [XmlIgnore]
        public Color Color { get; set; }

        [XmlIgnore]
        public Rectangle Hitbox
        {
            get { return new Rectangle((int)Position.X, (int)Position.Y, (int)Size.X, (int)Size.Y); }
        }

        public Surface()
        {
            Color = Color.White;
        }

        public Surface(int x, int y, int w, int h, int layer) : this()
        {
            Position = new Vector2(x, y);
            Size = new Vector2(w, h);
            Layer = layer;
        }

        public void LoadContent(ContentLibrary ressources)
        {
            _texture = ressources.GetTexture("square");
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_texture, Hitbox, Color * 0.5f);
        }
    }
}
