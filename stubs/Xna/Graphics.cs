// Stand-in for XNA 4.0: Microsoft.Xna.Framework.Graphics, a plain renderer that draws with System.Drawing (outlines, opaque images, render-target copies, text).
using System;
using System.Collections.Generic;
using System.IO;
using SD = System.Drawing;
using System.Drawing.Imaging;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteSortMode { Deferred, Immediate, Texture }

    [Flags]
    public enum SpriteEffects { None = 0, FlipHorizontally = 1, FlipVertically = 2 }

    public enum SurfaceFormat { Color }

    public enum DepthFormat { None, Depth24Stencil8 }

    [Flags]
    public enum ClearOptions { Target = 1, Stencil = 4 }

    public enum CompareFunction { Always, LessEqual }

    public enum StencilOperation { Keep, Replace }

    public class GraphicsDevice
    {
        private RenderTarget2D _renderTarget;
        private SD.Graphics _canvas;

        internal GraphicsDevice(int width, int height)
        {
            Resize(width, height);
        }

        // The window's image: what the draws made of the back buffer.
        internal SD.Bitmap BackBuffer { get; private set; }

        // Where draws land: the render target that is set, or the back buffer.
        internal SD.Bitmap Target => _renderTarget != null ? _renderTarget.Bitmap : BackBuffer;
        internal SD.Graphics Canvas => _canvas ?? (_canvas = SD.Graphics.FromImage(Target));

        internal void Resize(int width, int height)
        {
            ReleaseCanvas();
            BackBuffer?.Dispose();
            BackBuffer = new SD.Bitmap(width, height, PixelFormat.Format32bppArgb);
        }

        public void SetRenderTarget(RenderTarget2D renderTarget)
        {
            ReleaseCanvas();
            // A target keeps its pixels across this switch, and so does the back buffer; in XNA,
            // with the default DiscardContents usage, their contents are lost.
            _renderTarget = renderTarget;
        }

        public void Clear(Color color)
        {
            Canvas.Clear(color.ToDrawing());
        }

        public void Clear(ClearOptions options, Color color, float depth, int stencil)
        {
            // Only the colour is cleared: depth, stencil and the Stencil flag are ignored here,
            // while XNA clears the stencil buffer when that flag is set.
            if ((options & ClearOptions.Target) != 0)
                Clear(color);
        }

        private void ReleaseCanvas()
        {
            _canvas?.Dispose();
            _canvas = null;
        }
    }

    public sealed class DisplayMode
    {
        internal DisplayMode(int width, int height) { Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }
    }

    public sealed class GraphicsAdapter
    {
        public static GraphicsAdapter DefaultAdapter { get; } = new GraphicsAdapter();

        public DisplayMode CurrentDisplayMode
        {
            get
            {
                try
                {
                    var bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    return new DisplayMode(bounds.Width, bounds.Height);
                }
                catch (Exception)
                {
                    // When the screen can't be read, this gives a fixed 1920 × 1080, whereas XNA
                    // reports the adapter's actual mode.
                    return new DisplayMode(1920, 1080);
                }
            }
        }
    }

    public abstract class Texture : IDisposable
    {
        public virtual void Dispose() { }
    }

    public class Texture2D : Texture
    {
        internal Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
        internal Rectangle Bounds => new Rectangle(0, 0, Width, Height);

        // The image drawn, or null for a texture drawn as its outline.
        internal SD.Bitmap Bitmap { get; set; }

        // An opaque image is kept and drawn as it is; of an image with transparency (a placeholder) only the size is kept.
        public static Texture2D FromStream(GraphicsDevice graphicsDevice, Stream stream)
        {
            using (var image = new SD.Bitmap(stream))
            {
                var texture = new Texture2D(graphicsDevice, image.Width, image.Height);
                if (IsOpaque(image))
                    texture.Bitmap = new SD.Bitmap(image);
                return texture;
            }
        }

        private static bool IsOpaque(SD.Bitmap image)
        {
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    if (image.GetPixel(x, y).A < 255)
                        return false;
            return true;
        }

        public override void Dispose()
        {
            Bitmap?.Dispose();
            base.Dispose();
        }
    }

    public class RenderTarget2D : Texture2D
    {
        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height)
            : this(graphicsDevice, width, height, false, SurfaceFormat.Color, DepthFormat.None) { }

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, bool mipMap, SurfaceFormat format, DepthFormat depthFormat)
            : base(graphicsDevice, width, height)
        {
            // The mipmap, format and depth-format arguments are ignored, so a render target here
            // has no depth or stencil buffer.
            Bitmap = new SD.Bitmap(width, height, PixelFormat.Format32bppArgb);
        }
    }

    public class SpriteFont
    {
        private static readonly SD.Graphics Measurer = SD.Graphics.FromImage(new SD.Bitmap(1, 1));

        internal static readonly SD.StringFormat Format = new SD.StringFormat(SD.StringFormat.GenericTypographic)
        {
            FormatFlags = SD.StringFormatFlags.MeasureTrailingSpaces | SD.StringFormatFlags.NoClip
        };

        internal SpriteFont(string family, float size)
        {
            Font = new SD.Font(family, size, SD.GraphicsUnit.Pixel);
            LineSpacing = Font.Height;
        }

        internal SD.Font Font { get; }
        public int LineSpacing { get; set; }

        public Vector2 MeasureString(string text)
        {
            SD.SizeF size;
            lock (Measurer)
                size = Measurer.MeasureString(text, Font, SD.PointF.Empty, Format);
            return new Vector2(size.Width, LineSpacing * (text.Split('\n').Length));
        }
    }

    public class SpriteBatch
    {
        private readonly GraphicsDevice _device;
        private Matrix _matrix = Matrix.Identity;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            _device = graphicsDevice;
        }

        public void Begin()
        {
            Begin(SpriteSortMode.Deferred, null, null, null, null, null, Matrix.Identity);
        }

        public void Begin(SpriteSortMode sortMode, BlendState blendState)
        {
            Begin(sortMode, blendState, null, null, null, null, Matrix.Identity);
        }

        // Sorting, blending, samplers, stencil and effects are accepted and ignored: draws land at once.
        public void Begin(SpriteSortMode sortMode, BlendState blendState, SamplerState samplerState,
            DepthStencilState depthStencilState, RasterizerState rasterizerState, Effect effect, Matrix transformMatrix)
        {
            // No check is made for a second Begin without End, or for a Draw outside Begin, where
            // XNA throws InvalidOperationException.
            _matrix = transformMatrix;
        }

        public void End()
        {
            _matrix = Matrix.Identity;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, position, sourceRectangle, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Paint(texture, destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height, sourceRectangle, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? texture.Bounds;
            float sx = (float)destinationRectangle.Width / source.Width, sy = (float)destinationRectangle.Height / source.Height;
            // Rotation and flip effects are ignored in this overload and the next, so nothing is
            // turned or mirrored as it would be in XNA.
            Paint(texture, destinationRectangle.X - origin.X * sx, destinationRectangle.Y - origin.Y * sy,
                destinationRectangle.Width, destinationRectangle.Height, sourceRectangle, color);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? texture.Bounds;
            Paint(texture, position.X - origin.X * scale, position.Y - origin.Y * scale,
                source.Width * scale, source.Height * scale, sourceRectangle, color);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            DrawString(spriteFont, text, position, color, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            if (color.A == 0)
                return;
            SD.Graphics g = _device.Canvas;
            // Only the scale and translation entries of the matrix are used, here and in Paint, so
            // a rotation in the transform is lost; rotation and effects are dropped too.
            g.TranslateTransform(_matrix.M41, _matrix.M42);
            g.ScaleTransform(_matrix.M11, _matrix.M22);
            g.TranslateTransform(position.X, position.Y);
            g.ScaleTransform(scale, scale);
            using (var brush = new SD.SolidBrush(color.ToDrawing()))
                g.DrawString(text, spriteFont.Font, brush, -origin.X, -origin.Y, SpriteFont.Format);
            g.ResetTransform();
        }

        // Draws the texture over the rectangle (x, y, width, height) of the batch's space, seen through its matrix.
        private void Paint(Texture2D texture, float x, float y, float width, float height, Rectangle? sourceRectangle, Color color)
        {
            // A tint with zero alpha draws nothing here, though in XNA, with premultiplied
            // blending, its colour channels would still add to the target.
            if (color.A == 0)
                return;
            var destination = new SD.RectangleF(x * _matrix.M11 + _matrix.M41, y * _matrix.M22 + _matrix.M42,
                width * _matrix.M11, height * _matrix.M22);
            SD.Graphics g = _device.Canvas;
            if (texture.Bitmap != null)
            {
                Rectangle source = sourceRectangle ?? texture.Bounds;
                SD.Color tint = color.ToDrawing();
                using (var attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(new ColorMatrix
                    {
                        Matrix00 = tint.R / 255f, Matrix11 = tint.G / 255f, Matrix22 = tint.B / 255f, Matrix33 = tint.A / 255f
                    });
                    g.DrawImage(texture.Bitmap, SD.Rectangle.Round(destination), source.X, source.Y, source.Width, source.Height,
                        SD.GraphicsUnit.Pixel, attributes);
                }
            }
            else
            {
                using (var pen = new SD.Pen(color.ToDrawing()))
                    g.DrawRectangle(pen, destination.X, destination.Y, destination.Width, destination.Height);
            }
        }
    }

    public class Effect : IDisposable
    {
        internal Effect(GraphicsDevice graphicsDevice) { }

        public void Dispose() { }

        public EffectParameterCollection Parameters { get; } = new EffectParameterCollection();
        public EffectTechnique CurrentTechnique { get; set; } = new EffectTechnique();
    }

    public sealed class EffectParameterCollection
    {
        private readonly Dictionary<string, EffectParameter> _parameters = new Dictionary<string, EffectParameter>();

        public EffectParameter this[string name]
        {
            get
            {
                // An unknown name yields a new parameter here, where XNA returns null.
                if (!_parameters.TryGetValue(name, out var parameter))
                    _parameters[name] = parameter = new EffectParameter();
                return parameter;
            }
        }
    }

    public sealed class EffectParameter
    {
        internal object Value { get; private set; }

        public void SetValue(Texture value) { Value = value; }
    }

    public sealed class EffectTechnique
    {
        public EffectPassCollection Passes { get; } = new EffectPassCollection();
    }

    public sealed class EffectPassCollection
    {
        private readonly EffectPass[] _passes = { new EffectPass() };

        public EffectPass this[int index] => _passes[index];
    }

    public sealed class EffectPass
    {
        /// <summary>
        /// Does nothing here; in XNA it sets the pass's shaders and states on the device.
        /// </summary>
        public void Apply() { }
    }

    public class AlphaTestEffect : Effect
    {
        public AlphaTestEffect(GraphicsDevice device) : base(device) { }

        public Matrix Projection { get; set; }
        public Matrix View { get; set; }
    }

    public class BlendState
    {
        public static readonly BlendState Additive = new BlendState();
    }

    public class SamplerState { }

    public class RasterizerState { }

    public class DepthStencilState : IDisposable
    {
        public void Dispose() { }

        public bool StencilEnable { get; set; }
        public CompareFunction StencilFunction { get; set; }
        public StencilOperation StencilPass { get; set; }
        public int ReferenceStencil { get; set; }
        public bool DepthBufferEnable { get; set; }
    }
}
