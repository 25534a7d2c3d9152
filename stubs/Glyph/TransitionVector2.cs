// Stand-in for the Glyph engine: a Vector2 going from Start to End over a duration.
using Glyph.Transition;
using Microsoft.Xna.Framework;

namespace Glyph
{
    public class TransitionVector2 : TransitionBase<Vector2>
    {
        public TransitionVector2() : base(null)
        {
        }

        public TransitionVector2(BezierFunction function) : base(function)
        {
        }

        protected override Vector2 Lerp(Vector2 start, Vector2 end, float amount)
        {
            return start + (end - start) * amount;
        }

        public static implicit operator Vector2(TransitionVector2 transition)
        {
            return transition.Value;
        }
    }
}
