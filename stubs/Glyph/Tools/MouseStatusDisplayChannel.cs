// Stand-in for the Glyph engine: status overlay channel showing the mouse in window, screen and world coordinates.
using System.Globalization;
using Microsoft.Xna.Framework;

namespace Glyph.Tools
{
    public class MouseStatusDisplayChannel : StatusDisplayChannel
    {
        public MouseStatusDisplayChannel()
        {
            Text["window"] = new StatusDisplayText("Souris fenêtre");
            Text["screen"] = new StatusDisplayText("Souris écran");
            Text["space"] = new StatusDisplayText("Souris espace");
        }

        public override void UpdateValues(GameTime gameTime, Game game)
        {
            var input = game.InputManager;
            Text["window"].Text = Format(new Vector2(input.Mouse.X, input.Mouse.Y));
            Text["screen"].Text = Format(input.MouseScreen);
            Text["space"].Text = Format(input.MouseSpace);
        }

        static string Format(Vector2 v)
        {
            return ((int)v.X).ToString(CultureInfo.InvariantCulture) + ", " + ((int)v.Y).ToString(CultureInfo.InvariantCulture);
        }
    }
}
