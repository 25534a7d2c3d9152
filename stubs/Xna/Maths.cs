// Stand-in for XNA 4.0: the maths types of Microsoft.Xna.Framework (Vector2, Point, Rectangle, Color, Matrix, MathHelper, GameTime).
using System;

namespace Microsoft.Xna.Framework
{
    public struct Vector2 : IEquatable<Vector2>
    {
        public float X;
        public float Y;

        public Vector2(float value) { X = value; Y = value; }
        public Vector2(float x, float y) { X = x; Y = y; }

        public static Vector2 Zero => new Vector2(0, 0);
        public static Vector2 UnitX => new Vector2(1, 0);
        public static Vector2 UnitY => new Vector2(0, 1);

        public float Length() => (float)Math.Sqrt(X * X + Y * Y);

        public static Vector2 Normalize(Vector2 v) => v / v.Length();
        public static float Distance(Vector2 a, Vector2 b) => (a - b).Length();
        public static Vector2 Lerp(Vector2 a, Vector2 b, float amount) => a + (b - a) * amount;
        public static Vector2 Transform(Vector2 v, Matrix m) =>
            new Vector2(v.X * m.M11 + v.Y * m.M21 + m.M41, v.X * m.M12 + v.Y * m.M22 + m.M42);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
        public static Vector2 operator -(Vector2 v) => new Vector2(-v.X, -v.Y);
        public static Vector2 operator *(Vector2 v, float s) => new Vector2(v.X * s, v.Y * s);
        public static Vector2 operator *(float s, Vector2 v) => new Vector2(v.X * s, v.Y * s);
        public static Vector2 operator /(Vector2 v, float d) => new Vector2(v.X / d, v.Y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        public bool Equals(Vector2 other) => this == other;
        public override bool Equals(object obj) => obj is Vector2 v && this == v;
        public override int GetHashCode() => X.GetHashCode() * 397 ^ Y.GetHashCode();
        public override string ToString() => "{X:" + X + " Y:" + Y + "}";
    }

    public struct Point : IEquatable<Point>
    {
        public int X;
        public int Y;

        public Point(int x, int y) { X = x; Y = y; }

        public static Point Zero => new Point(0, 0);

        public static bool operator ==(Point a, Point b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Point a, Point b) => !(a == b);

        public bool Equals(Point other) => this == other;
        public override bool Equals(object obj) => obj is Point p && this == p;
        public override int GetHashCode() => X * 397 ^ Y;
        public override string ToString() => "{X:" + X + " Y:" + Y + "}";
    }

    public struct Rectangle : IEquatable<Rectangle>
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }

        public static Rectangle Empty => new Rectangle();

        public int Left => X;
        public int Right => X + Width;
        public int Top => Y;
        public int Bottom => Y + Height;
        public Point Center => new Point(X + Width / 2, Y + Height / 2);

        public Point Location
        {
            get => new Point(X, Y);
            set { X = value.X; Y = value.Y; }
        }

        public bool Contains(Point p) => p.X >= X && p.X < Right && p.Y >= Y && p.Y < Bottom;
        public bool Intersects(Rectangle r) => r.X < Right && X < r.Right && r.Y < Bottom && Y < r.Bottom;

        public static Rectangle Intersect(Rectangle a, Rectangle b)
        {
            if (!a.Intersects(b))
                return Empty;
            int x = Math.Max(a.X, b.X), y = Math.Max(a.Y, b.Y);
            return new Rectangle(x, y, Math.Min(a.Right, b.Right) - x, Math.Min(a.Bottom, b.Bottom) - y);
        }

        public static bool operator ==(Rectangle a, Rectangle b) =>
            a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        public static bool operator !=(Rectangle a, Rectangle b) => !(a == b);

        public bool Equals(Rectangle other) => this == other;
        public override bool Equals(object obj) => obj is Rectangle r && this == r;
        public override int GetHashCode() => ((X * 397 ^ Y) * 397 ^ Width) * 397 ^ Height;
        public override string ToString() => "{X:" + X + " Y:" + Y + " Width:" + Width + " Height:" + Height + "}";
    }

    public struct Color : IEquatable<Color>
    {
        // Packed as in XNA: R in the low byte, then G, B, A.
        private uint _packed;

        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a)
        {
            _packed = 0;
            R = Clamp(r); G = Clamp(g); B = Clamp(b); A = Clamp(a);
        }

        public byte R { get => (byte)_packed; set => _packed = (_packed & 0xFFFFFF00) | value; }
        public byte G { get => (byte)(_packed >> 8); set => _packed = (_packed & 0xFFFF00FF) | ((uint)value << 8); }
        public byte B { get => (byte)(_packed >> 16); set => _packed = (_packed & 0xFF00FFFF) | ((uint)value << 16); }
        public byte A { get => (byte)(_packed >> 24); set => _packed = (_packed & 0x00FFFFFF) | ((uint)value << 24); }
        public uint PackedValue { get => _packed; set => _packed = value; }

        public static Color White => new Color(255, 255, 255);
        public static Color Black => new Color(0, 0, 0);
        public static Color Gray => new Color(128, 128, 128);
        public static Color Blue => new Color(0, 0, 255);
        public static Color Pink => new Color(255, 192, 203);
        public static Color Red => new Color(255, 0, 0);
        public static Color Orange => new Color(255, 165, 0);

        public static Color Lerp(Color a, Color b, float amount) => new Color(
            (int)(a.R + (b.R - a.R) * amount), (int)(a.G + (b.G - a.G) * amount),
            (int)(a.B + (b.B - a.B) * amount), (int)(a.A + (b.A - a.A) * amount));

        public static Color operator *(Color c, float s) =>
            new Color((int)(c.R * s), (int)(c.G * s), (int)(c.B * s), (int)(c.A * s));

        public static bool operator ==(Color a, Color b) => a._packed == b._packed;
        public static bool operator !=(Color a, Color b) => a._packed != b._packed;

        public bool Equals(Color other) => _packed == other._packed;
        public override bool Equals(object obj) => obj is Color c && c._packed == _packed;
        public override int GetHashCode() => _packed.GetHashCode();
        public override string ToString() => "{R:" + R + " G:" + G + " B:" + B + " A:" + A + "}";

        // XNA colours are premultiplied (Color * 0.5f halves all four); System.Drawing wants them straight.
        internal System.Drawing.Color ToDrawing() => A == 0 ? System.Drawing.Color.Transparent
            : System.Drawing.Color.FromArgb(A, Math.Min(255, R * 255 / A), Math.Min(255, G * 255 / A), Math.Min(255, B * 255 / A));

        private static byte Clamp(int v) => (byte)(v < 0 ? 0 : v > 255 ? 255 : v);
    }

    public struct Matrix : IEquatable<Matrix>
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity => new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };

        public static Matrix CreateScale(float x, float y, float z) => new Matrix { M11 = x, M22 = y, M33 = z, M44 = 1 };

        public static Matrix CreateTranslation(float x, float y, float z)
        {
            var m = Identity;
            m.M41 = x; m.M42 = y; m.M43 = z;
            return m;
        }

        public static Matrix CreateRotationZ(float radians)
        {
            var m = Identity;
            float c = (float)Math.Cos(radians), s = (float)Math.Sin(radians);
            m.M11 = c; m.M12 = s; m.M21 = -s; m.M22 = c;
            return m;
        }

        public static Matrix CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNear, float zFar) =>
            new Matrix
            {
                M11 = 2 / (right - left), M22 = 2 / (top - bottom), M33 = 1 / (zNear - zFar),
                M41 = (left + right) / (left - right), M42 = (top + bottom) / (bottom - top), M43 = zNear / (zNear - zFar), M44 = 1
            };

        public static Matrix operator *(Matrix x, Matrix y)
        {
            float[,] a = x.ToArray(), b = y.ToArray(), r = new float[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i, j] += a[i, k] * b[k, j];
            return FromArray(r);
        }

        public static bool operator ==(Matrix a, Matrix b) => a.Equals(b);
        public static bool operator !=(Matrix a, Matrix b) => !a.Equals(b);

        public bool Equals(Matrix other)
        {
            float[,] a = ToArray(), b = other.ToArray();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    if (a[i, j] != b[i, j])
                        return false;
            return true;
        }

        public override bool Equals(object obj) => obj is Matrix m && Equals(m);
        public override int GetHashCode() => M11.GetHashCode() ^ M22.GetHashCode() ^ M41.GetHashCode() ^ M42.GetHashCode();

        private float[,] ToArray() => new[,]
        {
            { M11, M12, M13, M14 }, { M21, M22, M23, M24 }, { M31, M32, M33, M34 }, { M41, M42, M43, M44 }
        };

        private static Matrix FromArray(float[,] a) => new Matrix
        {
            M11 = a[0, 0], M12 = a[0, 1], M13 = a[0, 2], M14 = a[0, 3],
            M21 = a[1, 0], M22 = a[1, 1], M23 = a[1, 2], M24 = a[1, 3],
            M31 = a[2, 0], M32 = a[2, 1], M33 = a[2, 2], M34 = a[2, 3],
            M41 = a[3, 0], M42 = a[3, 1], M43 = a[3, 2], M44 = a[3, 3]
        };
    }

    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float TwoPi = (float)(Math.PI * 2);

        /// <summary>
        /// With min above max, a value not below min gives max in this stub, while XNA's Clamp,
        /// which caps at max and then raises to min, gives min for every value.
        /// </summary>
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; set; }
        public TimeSpan ElapsedGameTime { get; set; }
    }
}
