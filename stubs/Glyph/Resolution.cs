// Stand-in for the Glyph engine: virtual resolution scaled (letterboxed) to the window, window or full screen.
using System;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public static class Resolution
    {
        static Game _game;
        static Form _form;
        static bool _fullscreen;

        public static Vector2 VirtualSize { get; private set; } = new Vector2(1920, 1080);

        internal static Vector2 WindowSize { get; private set; } = new Vector2(800, 450);
        internal static float Scale => Math.Min(WindowSize.X / VirtualSize.X, WindowSize.Y / VirtualSize.Y);
        internal static Vector2 Offset => (WindowSize - VirtualSize * Scale) / 2f;

        internal static void Attach(Game game, Form form)
        {
            _game = game;
            _form = form;
        }

        public static void SetVirtualResolution(int width, int height)
        {
            VirtualSize = new Vector2(width, height);
        }

        public static void SetWindow(int width, int height, bool fullscreen)
        {
            WindowSize = new Vector2(width, height);
            _fullscreen = fullscreen;

            var graphics = _game.Graphics;
            graphics.PreferredBackBufferWidth = width;
            graphics.PreferredBackBufferHeight = height;
            graphics.IsFullScreen = fullscreen;
            graphics.ApplyChanges();

            _form.FormBorderStyle = fullscreen ? FormBorderStyle.None : FormBorderStyle.FixedSingle;
            if (fullscreen)
                _form.Bounds = Screen.PrimaryScreen.Bounds;
            _form.ClientSize = new System.Drawing.Size(width, height);
        }

        public static void ToogleFullscreen()
        {
            if (_fullscreen)
                SetWindow(_game.DefautWindowWidth, _game.DefautWindowHeight, false);
            else
                SetWindow(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, true);
        }

        public static Matrix GetTransformationMatrix()
        {
            return Matrix.CreateScale(Scale, Scale, 1f) * Matrix.CreateTranslation(Offset.X, Offset.Y, 0f);
        }

        /// <summary>
        /// Clears the whole window (the letterbox bands stay black).
        /// </summary>
        public static void BeginDraw()
        {
            _game.GraphicsDevice.Clear(Color.Black);
        }

        internal static Vector2 ToVirtual(Vector2 window)
        {
            return (window - Offset) / Scale;
        }

        internal static Vector2 ToWindow(Vector2 virtualPosition)
        {
            return virtualPosition * Scale + Offset;
        }
    }
}
