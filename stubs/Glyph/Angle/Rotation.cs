// Stand-in for the Glyph engine: quarter turns used to tile textures sideways.
namespace Glyph.Angle
{
    public enum Rotation
    {
        RotateLeft,
        RotateRight
    }
}
