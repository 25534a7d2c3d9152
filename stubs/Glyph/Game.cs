// Stand-in for the Glyph engine: the game loop, its Windows Forms window and the engine services.
using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Glyph.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Glyph
{
    /// <summary>
    /// Fixed time step of 1/60 s: each frame runs Update then Draw, and the back buffer is copied onto the form.
    /// </summary>
    public class Game : IDisposable
    {
        static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        readonly Form _form;
        TimeSpan _total;
        bool _started;

        public GameWindow Window { get; }
        public GraphicsDeviceManager Graphics { get; }
        public GraphicsDevice GraphicsDevice => Graphics.GraphicsDevice;
        public SpriteBatch SpriteBatch { get; private set; }
        public ContentLibrary ContentLibrary { get; private set; }
        public InputManager InputManager { get; }
        public int DefautWindowWidth { get; set; }
        public int DefautWindowHeight { get; set; }

        public virtual bool IsFocus => Form.ActiveForm == _form;

        public Game()
        {
            _form = new Form { ClientSize = new System.Drawing.Size(800, 450), StartPosition = FormStartPosition.CenterScreen };
            Window = new GameWindow(_form);
            Graphics = new GraphicsDeviceManager(new GraphicsDevice(800, 450));
            DefautWindowWidth = 800;
            DefautWindowHeight = 450;
            Resolution.Attach(this, _form);
            Keyboard.Attach(_form);
            Mouse.Attach(_form);
            InputManager = new InputManager();
        }

        public void Run()
        {
            var timer = new Timer { Interval = 16 };
            var last = DateTime.Now;
            var lag = TimeSpan.Zero;
            Exception error = null;
            timer.Tick += (sender, args) =>
            {
                try
                {
                    Tick();
                }
                catch (Exception e)
                {
                    // Rethrown from Run, so the caller sees what escaped the loop.
                    error = e;
                    timer.Stop();
                    _form.Close();
                }
            };
            _form.Shown += (sender, args) => timer.Start();
            _form.FormClosed += (sender, args) => timer.Stop();
            Start();
            Application.Run(_form);
            timer.Dispose();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();

            void Tick()
            {
                var now = DateTime.Now;
                lag += now - last;
                last = now;
                if (lag > TimeSpan.FromTicks(FrameTime.Ticks * 5))
                    lag = TimeSpan.FromTicks(FrameTime.Ticks * 5);
                if (lag < FrameTime)
                    return;
                // Every step is updated, but a late tick draws only once.
                for (; lag >= FrameTime && !_form.IsDisposed; lag -= FrameTime)
                    Update(NextGameTime());
                if (_form.IsDisposed)
                    return;
                Render();
                using (var g = _form.CreateGraphics())
                    g.DrawImageUnscaled(GraphicsDevice.BackBuffer, 0, 0);
            }
        }

        /// <summary>
        /// Runs frames without the window loop (no visible form needed).
        /// </summary>
        public void Step(int frames = 1)
        {
            Start();
            for (var i = 0; i < frames; i++)
                Frame();
        }

        public void Exit()
        {
            _form.Close();
        }

        void Start()
        {
            if (_started)
                return;
            _started = true;
            Initialize();
            LoadContent();
        }

        void Frame()
        {
            Update(NextGameTime());
            Render();
        }

        GameTime NextGameTime()
        {
            var gameTime = new GameTime(_total, FrameTime);
            _total += FrameTime;
            return gameTime;
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            ContentLibrary = new ContentLibrary(GraphicsDevice);
            StatusDisplay.LoadContent(ContentLibrary);
            EditorCursor.LoadContent(ContentLibrary);
        }

        protected virtual void Update(GameTime gameTime)
        {
            InputManager.Update();
            HandleInput();
            AudioManager.Update(gameTime);
            StatusDisplay.Update(gameTime, this);
            EditorCursor.HandleInput(InputManager);
        }

        protected virtual void HandleInput()
        {
        }

        void Render()
        {
            GraphicsDevice.SetRenderTarget(null);
            Resolution.BeginDraw();
            Draw();
            GraphicsDevice.SetRenderTarget(null);
            EditorCursor.Draw(SpriteBatch);
            StatusDisplay.Draw(SpriteBatch);
        }

        protected virtual void Draw()
        {
        }

        public void Dispose()
        {
            _form.Dispose();
        }
    }
}
