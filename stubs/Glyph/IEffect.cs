// Stand-in for the Glyph engine: a full-screen effect drawn over the game.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    public interface IEffect
    {
        bool IsEnd { get; }
        void Update(GameTime gameTime);
        void Draw(SpriteBatch spriteBatch);
    }
}
