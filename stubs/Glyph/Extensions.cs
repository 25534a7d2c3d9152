// Stand-in for the Glyph engine: the extension methods the game calls on XNA types and on float.
using System;
using Glyph.Angle;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public static class Extensions
    {
        // Moves toward goal by speed per millisecond, stopping on it.
        public static float Transition(this float value, float goal, float speed, GameTime gameTime)
        {
            var step = speed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            return value < goal ? Math.Min(value + step, goal) : Math.Max(value - step, goal);
        }

        public static Vector2 Transition(this Vector2 value, Vector2 goal, float speed, GameTime gameTime)
        {
            var step = speed * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            var distance = Vector2.Distance(value, goal);
            return distance <= step ? goal : value + (goal - value) / distance * step;
        }

        public static Vector2 Add(this Vector2 v, float x, float y) => new Vector2(v.X + x, v.Y + y);
        public static Vector2 Add(this Vector2 v, float value) => v.Add(value, value);
        public static Vector2 Substract(this Vector2 v, float x, float y) => new Vector2(v.X - x, v.Y - y);
        public static Vector2 Substract(this Vector2 v, float value) => v.Substract(value, value);
        public static Vector2 Multiply(this Vector2 v, float x, float y) => new Vector2(v.X * x, v.Y * y);
        public static Vector2 Divide(this Vector2 v, float x, float y) => new Vector2(v.X / x, v.Y / y);
        public static Vector2 SetY(this Vector2 v, float y) => new Vector2(v.X, y);
        public static Vector2 VectorX(this Vector2 v) => new Vector2(v.X, 0);
        public static Point ToPoint(this Vector2 v) => new Point((int)v.X, (int)v.Y);

        // Angle of the vector: 0 points up, clockwise.
        public static float ToRotation(this Vector2 v) => (float)Math.Atan2(v.X, -v.Y);

        public static Vector2 ToVector2(this Point p) => new Vector2(p.X, p.Y);

        public static Point Size(this Rectangle r) => new Point(r.Width, r.Height);

        // Bottom-left corner.
        public static Point P2(this Rectangle r) => new Point(r.Left, r.Bottom);

        // Grows the rectangle by margins given top, right, bottom, left.
        public static Rectangle Padding(this Rectangle r, int top, int right, int bottom, int left) =>
            new Rectangle(r.X - left, r.Y - top, r.Width + left + right, r.Height + top + bottom);

        public static Vector2 Size(this Texture2D texture) => new Vector2(texture.Width, texture.Height);

        public static void DrawRepeat(this SpriteBatch spriteBatch, Texture2D texture, Rectangle destination, Color color)
        {
            spriteBatch.DrawRepeat(texture, destination, texture.Bounds, color);
        }

        // Tiles the source over the destination from its top-left corner; the last tiles are cut.
        public static void DrawRepeat(this SpriteBatch spriteBatch, Texture2D texture, Rectangle destination, Rectangle source, Color color)
        {
            for (var y = destination.Y; y < destination.Bottom; y += source.Height)
                for (var x = destination.X; x < destination.Right; x += source.Width)
                {
                    int width = Math.Min(source.Width, destination.Right - x), height = Math.Min(source.Height, destination.Bottom - y);
                    spriteBatch.Draw(texture, new Rectangle(x, y, width, height), new Rectangle(source.X, source.Y, width, height), color);
                }
        }

        // Same, each tile turned a quarter: the source height runs along X, its width along Y.
        public static void DrawRepeat(this SpriteBatch spriteBatch, Texture2D texture, Rectangle destination, Rectangle? source, Rotation rotation, Color color)
        {
            var s = source ?? texture.Bounds;
            var left = rotation == Rotation.RotateLeft;
            for (var y = destination.Y; y < destination.Bottom; y += s.Width)
                for (var x = destination.X; x < destination.Right; x += s.Height)
                {
                    int width = Math.Min(s.Height, destination.Right - x), height = Math.Min(s.Width, destination.Bottom - y);
                    spriteBatch.Draw(texture, new Rectangle(left ? x : x + width, left ? y + height : y, height, width),
                        new Rectangle(s.X, s.Y, height, width), color, (left ? -MathHelper.Pi : MathHelper.Pi) / 2,
                        Vector2.Zero, SpriteEffects.None, 0);
                }
        }
    }
}
