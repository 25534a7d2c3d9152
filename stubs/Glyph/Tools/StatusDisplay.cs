// Stand-in for the Glyph engine: the debug status overlay (channels of labelled text lines).
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph.Tools
{
    public static class StatusDisplay
    {
        const float Margin = 20f;
        const float ValueColumn = 420f;

        static SpriteFont _font;

        public static List<StatusDisplayChannel> Channels { get; } = new List<StatusDisplayChannel>();
        public static bool Active { get; set; } = true;
        public static bool Visible { get; set; } = true;

        internal static void LoadContent(ContentLibrary content)
        {
            _font = content.GetFont("statusDisplayText");
        }

        internal static void Update(GameTime gameTime, Game game)
        {
            if (Active && Visible)
                foreach (var channel in Channels)
                    channel.UpdateValues(gameTime, game);
        }

        /// <summary>
        /// Top channels stack down from the top-left corner, bottom channels up from the bottom-left corner.
        /// </summary>
        internal static void Draw(SpriteBatch spriteBatch)
        {
            if (!Active || !Visible)
                return;

            var lineHeight = _font.MeasureString("A").Y;
            var top = Margin;
            var bottom = Resolution.VirtualSize.Y - Margin;
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
            foreach (var channel in Channels)
                foreach (var line in channel.OriginBottom ? channel.Text.Values.Reverse() : channel.Text.Values)
                {
                    float y;
                    if (channel.OriginBottom)
                        y = bottom -= lineHeight;
                    else
                    {
                        y = top;
                        top += lineHeight;
                    }
                    spriteBatch.DrawString(_font, line.Label, new Vector2(Margin, y), Color.White);
                    spriteBatch.DrawString(_font, line.Text, new Vector2(Margin + ValueColumn, y), Color.White);
                }
            spriteBatch.End();
        }
    }
}
