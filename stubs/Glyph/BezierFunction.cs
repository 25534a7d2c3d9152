// Stand-in for the Glyph engine: an easing curve, a cubic bezier from (0,0) to (1,1) through two control points.
namespace Glyph
{
    public class BezierFunction
    {
        public static readonly BezierFunction Ease = new BezierFunction(0.25f, 0.1f, 0.25f, 1f);
        public static readonly BezierFunction EaseInOut = new BezierFunction(0.42f, 0f, 0.58f, 1f);

        readonly float _x1, _y1, _x2, _y2;

        public BezierFunction(float x1, float y1, float x2, float y2)
        {
            _x1 = x1;
            _y1 = y1;
            _x2 = x2;
            _y2 = y2;
        }

        // Eased value for a progress x in [0, 1]: finds the curve parameter whose X is x, returns its Y.
        internal float Evaluate(float x)
        {
            float low = 0, high = 1, t = x;
            for (var i = 0; i < 24; i++)
            {
                t = (low + high) / 2;
                if (Coordinate(t, _x1, _x2) < x)
                    low = t;
                else
                    high = t;
            }
            return Coordinate(t, _y1, _y2);
        }

        static float Coordinate(float t, float p1, float p2)
        {
            float u = 1 - t;
            return 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t;
        }
    }
}
