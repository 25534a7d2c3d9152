// Stand-in for the Glyph engine: a moving floor that carries the characters standing on it.
namespace Glyph
{
    public interface IDynamicFloor
    {
        // px/ms, + is right.
        float DynamicX { get; }
        // px/s, + is up.
        float DynamicY { get; }
    }
}
