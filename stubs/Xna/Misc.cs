// Stand-in for XNA 4.0: the window, device manager, title storage and player index of Microsoft.Xna.Framework, and one type for each namespace the game imports but does not use.
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One }

    public static class TitleContainer
    {
        // Opens a path relative to the program's folder; '\' or '/' separate its parts.
        public static Stream OpenStream(string name) =>
            File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name.Replace('\\', '/')));
    }

    public class GameWindow
    {
        internal GameWindow(System.Windows.Forms.Form form)
        {
            Form = form;
        }

        internal System.Windows.Forms.Form Form { get; }

        public string Title
        {
            get => Form.Text;
            set => Form.Text = value;
        }

        public IntPtr Handle => Form.Handle;
    }

    public class GraphicsDeviceManager
    {
        internal GraphicsDeviceManager(GraphicsDevice device)
        {
            GraphicsDevice = device;
            PreferredBackBufferWidth = device.BackBuffer.Width;
            PreferredBackBufferHeight = device.BackBuffer.Height;
        }

        public GraphicsDevice GraphicsDevice { get; }
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }

        public void ApplyChanges()
        {
            GraphicsDevice.Resize(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }
}

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager { }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect { }
}

namespace Microsoft.Xna.Framework.Media
{
    public static class MediaPlayer { }
}

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent { }
}
