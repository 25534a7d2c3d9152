/*
 * Draws one background image cut into several textures laid side by side, so a picture wider than
 * one texture can be shown in full. Initialize runs the base setup before it places the image and
 * sets its depth.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    /// <summary>
    /// Image de background dans un niveau parallaxe
    /// </summary>
    public class Background : GameObject
    {
        #region Methods
        #region Initialize
        public void Initialize(int x, int y, float depth)
        {
            Initialize();
            Position = new Vector2(x, y);
            Depth = depth;
        }
        #endregion
        #region Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < TextureSplit.Count; i++)
            {
                // Each piece sits 4096 pixels to the right of the one before it. For example,
                // piece i = 2 is drawn at PositionScreen.X + 8192.
                Vector2 positionScreen = PositionScreen.Add(i * 4096, 0);
                spriteBatch.Draw(
                    TextureSplit[i],
                    positionScreen,
                    null,
                    Color * Opacity,
                    Rotation,
                    Origin,
                    Scale,
                    SpriteEffects.None,
                    0);
            }
        }
        #endregion
        #endregion
    }
}
