// Stand-in for the Glyph engine: a Color going from Start to End over a duration.
using Glyph.Transition;
using Microsoft.Xna.Framework;

namespace Glyph
{
    public class TransitionColor : TransitionBase<Color>
    {
        public TransitionColor(BezierFunction function) : base(function)
        {
        }

        protected override Color Lerp(Color start, Color end, float amount)
        {
            return Color.Lerp(start, end, amount);
        }
    }
}
