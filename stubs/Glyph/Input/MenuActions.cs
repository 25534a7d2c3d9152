// Stand-in for the Glyph engine: the menu actions (menu-Up, menu-Down, menu-Launch, menu-Clic, menu-Exit).
using Microsoft.Xna.Framework.Input;

namespace Glyph.Input
{
    public class MenuActions : ActionsCollection
    {
        /// <summary>
        /// Each flag turns on one device's bindings: keyboard, game pad, mouse.
        /// </summary>
        public MenuActions(bool keyboard, bool gamePad, bool mouse)
        {
            var up = new ActionButton("menu-Up");
            var down = new ActionButton("menu-Down");
            var launch = new ActionButton("menu-Launch");
            var clic = new ActionButton("menu-Clic");
            var exit = new ActionButton("menu-Exit");

            if (keyboard)
            {
                up.Keys.Add(Keys.Up);
                down.Keys.Add(Keys.Down);
                launch.Keys.Add(Keys.Enter);
                launch.Keys.Add(Keys.Space);
                exit.Keys.Add(Keys.Escape);
            }
            if (gamePad)
            {
                up.Buttons.Add(Buttons.DPadUp);
                up.PadLeft = Orientation.Up;
                down.Buttons.Add(Buttons.DPadDown);
                down.PadLeft = Orientation.DOWN;
                launch.Buttons.Add(Buttons.A);
                launch.Buttons.Add(Buttons.Start);
                exit.Buttons.Add(Buttons.B);
                exit.Buttons.Add(Buttons.Back);
            }
            if (mouse)
                clic.ClicLeft = true;

            Add(up);
            Add(down);
            Add(launch);
            Add(clic);
            Add(exit);
        }
    }
}
