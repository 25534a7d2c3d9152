// Stand-in for the Glyph engine: a line of text in a font, with an optional outline and shadow, that moves like a GameObject.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class TextSprite : GameObject
    {
        SpriteFont _font;

        public string Text { get; set; } = "";

        // Outline thickness in pixels (0: none).
        public int Contour { get; set; }
        public Color ContourColor { get; set; } = Color.Black;
        // Shadow offset (zero: none).
        public Vector2 Shadow { get; set; }
        public Color ShadowColor { get; set; } = Color.Black;

        public virtual float ContourOpacity => 1f;
        public virtual float ShadowOpacity => 1f;

        public override Rectangle Hitbox
        {
            get
            {
                Vector2 size = MeasureString();
                return new Rectangle((int)Position.X, (int)Position.Y, (int)size.X, (int)size.Y);
            }
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            if (!string.IsNullOrEmpty(Asset))
                LoadContent(ressources, Asset);
        }

        // The font is the asset.
        public override void LoadContent(ContentLibrary ressources, string font)
        {
            Asset = font;
            _font = ressources.GetFont(font);
        }

        // Size of Text as drawn.
        public Vector2 MeasureString()
        {
            return _font == null ? Vector2.Zero : _font.MeasureString(Text) * Scale;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (_font == null)
                return;

            if (Shadow != Vector2.Zero)
                Write(spriteBatch, PositionScreen + Shadow, ShadowColor * ShadowOpacity);
            if (Contour > 0)
                for (var x = -1; x <= 1; x++)
                    for (var y = -1; y <= 1; y++)
                        if (x != 0 || y != 0)
                            Write(spriteBatch, PositionScreen + new Vector2(x, y) * Contour, ContourColor * ContourOpacity);
            Write(spriteBatch, PositionScreen, Color * Opacity);
        }

        void Write(SpriteBatch spriteBatch, Vector2 position, Color color)
        {
            spriteBatch.DrawString(_font, Text, position, color, Rotation, Origin, Scale, SpriteEffects.None, 0);
        }
    }
}
