/*
 * A layer that repeats its texture in a grid across the screen at a given depth. Update(Vector2)
 * only stores the area to cover, and Draw uses that stored size, so Update must be called before
 * Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Glyph;

namespace Papyrus
{
    public class CloudPara : GameObject
    {
        private Vector2 _taille;

        public void Initialize(float depth)
        {
            Initialize();
            Depth = depth;
        }
        public override void LoadContent(ContentLibrary resources, string asset)
        {
            LoadContent(resources, asset, 1, 1);
        }

        public void Update(Vector2 size)
        {
            _taille = size;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Columns start one texture width before the screen position, so the left edge is
            // covered after scrolling; for example, with X at 30 and width 100, tiles are drawn at
            // -70, 30, 130 and so on, up to the stored width.
            for (int i = (int)PositionScreen.X - Texture.Width; i < _taille.X; i += Texture.Width)
            {
                for (int j = (int)PositionScreen.Y - Texture.Height; j < _taille.Y; j += Texture.Height)
                {
                    spriteBatch.Draw(Texture, new Vector2(i, j), Color.White);
                }
            }
          
        }
    }
}
