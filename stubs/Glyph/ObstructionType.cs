// Stand-in for the Glyph engine: which face of an obstacle a character ran into.
namespace Glyph
{
    public enum ObstructionType
    {
        None,
        TopBlocked,
        BottomBlocked,
        LeftBlocked,
        RightBlocked
    }
}
