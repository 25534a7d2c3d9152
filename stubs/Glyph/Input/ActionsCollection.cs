// Stand-in for the Glyph engine: a set of named actions.
using System.Collections.Generic;

namespace Glyph.Input
{
    public class ActionsCollection : List<ActionButton>
    {
    }
}
