// Stand-in for the Glyph engine: the two screen axes.
namespace Glyph
{
    public enum Axis
    {
        X,
        Y
    }
}
