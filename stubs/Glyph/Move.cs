// Stand-in for the Glyph engine: one step of a grid route, from a cell by an offset.
using Microsoft.Xna.Framework;

namespace Glyph
{
    public abstract class Move<TAction>
    {
        protected Move(Point p, Point m)
        {
            Point = p;
            Modif = m;
        }

        public Point Point { get; private set; }
        public Point Modif { get; private set; }

        public Point Destination
        {
            get { return new Point(Point.X + Modif.X, Point.Y + Modif.Y); }
        }

        public abstract TAction Action { get; }
    }
}
