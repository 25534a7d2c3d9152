// Stand-in for the Glyph engine: the button chosen in a ButtonsMenu.
using System;

namespace Glyph
{
    public class MenuEventArgs : EventArgs
    {
        public MenuEventArgs(int selection)
        {
            Selection = selection;
        }

        public int Selection { get; }
    }
}
