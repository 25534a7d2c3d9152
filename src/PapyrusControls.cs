/*
 * Registers the game actions and menu actions on construction.
 */
using Glyph.Input;

namespace Papyrus
{
    public class PapyrusControls : GameControls
    {
        public PapyrusControls()
        {
            Add(new GameActions());
            Add(new MenuActions(true, true, true));
        }
    }
}
