// Stand-in for the Glyph engine: a full-screen fade to a colour (or from it) over a duration in ms.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public class EffectFondu : IEffect
    {
        readonly Color _color;
        readonly TransitionFloat _opacity;
        Texture2D _square;

        // fromColor: starts covered by the colour and clears; otherwise the colour comes in.
        public EffectFondu(Color color, int duration, bool fromColor)
        {
            _color = color;
            _opacity = new TransitionFloat { Start = fromColor ? 1 : 0, End = fromColor ? 0 : 1, Duration = duration };
        }

        public bool IsEnd => _opacity.IsEnd;

        public void Initialize()
        {
            _opacity.Reset(false);
        }

        public void LoadContent(ContentLibrary ressources)
        {
            _square = ressources.GetTexture("square");
        }

        public void Update(GameTime gameTime)
        {
            _opacity.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_square, new Rectangle(0, 0, (int)Resolution.VirtualSize.X, (int)Resolution.VirtualSize.Y), _color * _opacity);
        }
    }
}
