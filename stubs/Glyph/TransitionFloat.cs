// Stand-in for the Glyph engine: a float going from Start to End over a duration.
using System;
using Glyph.Transition;

namespace Glyph
{
    public class TransitionFloat : TransitionBase<float>
    {
        public TransitionFloat() : base(null)
        {
        }

        public TransitionFloat(BezierFunction function) : base(function)
        {
        }

        // Change of the value per millisecond during the last update (a magnitude).
        public float LastSpeed => LastRate * Math.Abs(End - Start);

        // speed in units per second.
        public void InitBySpeed(float start, float end, float speed, bool reverse, bool atEnd)
        {
            Init(start, end, Math.Abs(end - start) / speed * 1000f, reverse, atEnd);
        }

        protected override float Lerp(float start, float end, float amount)
        {
            return start + (end - start) * amount;
        }

        public static implicit operator float(TransitionFloat transition)
        {
            return transition.Value;
        }
    }
}
