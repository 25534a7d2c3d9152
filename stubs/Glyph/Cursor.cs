// Stand-in for the Glyph engine: the game's own mouse cursor, drawn in window coordinates.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public static class Cursor
    {
        static Texture2D _texture;
        static Vector2 _position;

        public static bool Enable { get; set; }
        /// <summary>Hotspot inside the texture.</summary>
        public static Vector2 OriginCursor { get; set; }

        public static void Initialize(bool enable)
        {
            Enable = enable;
            OriginCursor = Vector2.Zero;
        }

        public static void LoadContent(ContentLibrary content, string asset)
        {
            _texture = content.GetTexture(asset);
        }

        public static void HandleInput(InputManager input)
        {
            _position = new Vector2(input.Mouse.X, input.Mouse.Y);
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            if (Enable && _texture != null)
                spriteBatch.Draw(_texture, _position - OriginCursor, Color.White);
        }
    }
}
