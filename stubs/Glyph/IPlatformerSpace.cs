// Stand-in for the Glyph engine: a level that platform characters move and collide in.
using Microsoft.Xna.Framework;

namespace Glyph
{
    public interface IPlatformerSpace
    {
        float Gravity { get; }
        Vector2 Size { get; }
        void ManageCollision(PlatformCharacter perso);
    }
}
