// Stand-in for the Glyph engine: debug selection drawn with the mouse (Ctrl + left drag) in world space.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Glyph.Tools
{
    public static class EditorCursor
    {
        static Texture2D _texture;
        static Vector2 _start;
        static bool _selecting;

        public static bool Active { get; set; } = true;
        /// <summary>Last selection, in world coordinates.</summary>
        public static Rectangle SelectionSpace { get; private set; }

        internal static void LoadContent(ContentLibrary content)
        {
            _texture = content.GetTexture("square");
        }

        internal static void HandleInput(InputManager input)
        {
            if (!Active)
                return;

            var dragging = input.Mouse.LeftButton == ButtonState.Pressed && Keyboard.GetState().IsKeyDown(Keys.LeftControl);
            if (dragging && !_selecting)
                _start = input.MouseSpace;
            _selecting = dragging;
            if (!dragging)
                return;

            var end = input.MouseSpace;
            SelectionSpace = new Rectangle((int)System.Math.Min(_start.X, end.X), (int)System.Math.Min(_start.Y, end.Y),
                (int)System.Math.Abs(end.X - _start.X), (int)System.Math.Abs(end.Y - _start.Y));
        }

        internal static void Draw(SpriteBatch spriteBatch)
        {
            if (!Active || SelectionSpace.Width == 0 || SelectionSpace.Height == 0)
                return;

            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null,
                Camera.MatrixPosition * Camera.MatrixZoom * Resolution.GetTransformationMatrix());
            spriteBatch.Draw(_texture, SelectionSpace, Color.Orange * 0.4f);
            spriteBatch.End();
        }
    }
}
