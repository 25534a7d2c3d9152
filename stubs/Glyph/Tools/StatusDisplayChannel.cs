// Stand-in for the Glyph engine: a group of status overlay lines, refreshed every frame.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Glyph.Tools
{
    public abstract class StatusDisplayChannel
    {
        /// <summary>Stacked from the bottom-left corner instead of the top-left one.</summary>
        public bool OriginBottom { get; set; }
        public Dictionary<string, StatusDisplayText> Text { get; } = new Dictionary<string, StatusDisplayText>();

        public abstract void UpdateValues(GameTime gameTime, Game game);
    }
}
