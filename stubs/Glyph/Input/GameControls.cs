// Stand-in for the Glyph engine: all the action sets a game registers.
using System.Collections.Generic;

namespace Glyph.Input
{
    public class GameControls : List<ActionsCollection>
    {
    }
}
