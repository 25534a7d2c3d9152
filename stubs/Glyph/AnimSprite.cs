// Stand-in for the Glyph engine: a sprite drawn from frames of a sheet (cut into pieces), played by named animations.
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class AnimSprite : Sprite
    {
        string _currentAnimation = "";
        int _frame;

        [XmlIgnore]
        public AnimationCollection Animations { get; } = new AnimationCollection();

        // Switching to another name restarts that animation; the same name, or one never added, changes nothing else.
        [XmlIgnore]
        public string CurrentAnimation
        {
            get { return _currentAnimation; }
            set
            {
                if (value == _currentAnimation)
                    return;
                _currentAnimation = value;
                if (Animations.TryGetValue(value, out var animation))
                {
                    animation.Reset();
                    _frame = animation.Frame;
                }
            }
        }

        [XmlIgnore]
        public Texture2DSplit TextureSplit { get; set; } = new Texture2DSplit();

        // Frames per piece: columns, rows.
        [XmlIgnore]
        public Point NbFrames { get; set; } = new Point(1, 1);

        // The piece that holds the current frame.
        public virtual int TextureTarget => _frame / (NbFrames.X * NbFrames.Y);

        public override Rectangle RectangleSource
        {
            get
            {
                if (TextureSplit.IsEmpty)
                    return base.RectangleSource;
                Texture2D piece = TextureSplit[TextureTarget];
                int width = piece.Width / NbFrames.X, height = piece.Height / NbFrames.Y;
                int index = _frame % (NbFrames.X * NbFrames.Y);
                return new Rectangle(index % NbFrames.X * width, index / NbFrames.X * height, width, height);
            }
        }

        internal override Texture2D DrawnTexture => TextureSplit.IsEmpty ? Texture : TextureSplit[TextureTarget];

        public void ChangeAnimation(string name)
        {
            CurrentAnimation = name;
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            if (!string.IsNullOrEmpty(Asset))
                LoadContent(ressources, Asset, 1, 1);
        }

        public void LoadContent(ContentLibrary ressources, string asset, int columns, int rows)
        {
            Asset = asset;
            TextureSplit = new Texture2DSplit();
            TextureSplit.LoadContent(ressources, asset);
            NbFrames = new Point(columns, rows);
            Texture = TextureSplit[0];
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            UpdateAnimation(gameTime);
        }

        protected virtual void UpdateAnimation(GameTime gameTime)
        {
            if (Animations.TryGetValue(_currentAnimation, out var animation))
            {
                animation.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);
                _frame = animation.Frame;
            }
        }
    }

    // Animations by name; a name never added (such as the none a sprite starts with) reads as a still, ended animation.
    public class AnimationCollection : Dictionary<string, Animation>
    {
        public new Animation this[string name] => TryGetValue(name, out var animation) ? animation : new Animation(0);
    }
}
