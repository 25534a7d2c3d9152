using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Papyrus
{
    /// <summary>
    /// Route of the teleporting firefly: a breadth-first search through the cells that do not
    /// block the AI's pathfinding, moving to the four neighbours.
    /// </summary>
    public class PathfinderLucioleAI
    {
        private readonly Case[][] _cases;
        private Point _depart;
        private List<Point> _chemin = new List<Point>();

        public PathfinderLucioleAI(Case[][] cases)
        {
            _cases = cases;
        }

        public Point Finish { get; private set; }

        public void Initialize(Point depart, Point destination)
        {
            _depart = depart;
            Finish = destination;
        }

        public bool CalculateRoute()
        {
            // The start may lie in a solid cell or above the grid (two rows over the AI's feet);
            // only the cells entered afterwards must be free.
            var parents = new Dictionary<Point, Point> { { _depart, _depart } };
            var ouverts = new Queue<Point>();
            ouverts.Enqueue(_depart);
            while (ouverts.Count > 0 && !parents.ContainsKey(Finish))
            {
                Point p = ouverts.Dequeue();
                foreach (Point v in Voisins(p))
                {
                    if (v.Y < 0 || v.Y >= _cases.Length || v.X < 0 || v.X >= _cases[v.Y].Length ||
                        AI.ConditionCollisionPathfinding(_cases, v.Y, v.X) || parents.ContainsKey(v)) continue;
                    parents[v] = p;
                    ouverts.Enqueue(v);
                }
            }
            _chemin = new List<Point>();
            if (!parents.ContainsKey(Finish)) return true;
            for (Point p = Finish; p != _depart; p = parents[p])
            {
                _chemin.Insert(0, p);
            }
            _chemin.Insert(0, _depart);
            return true;
        }

        public List<AI.LucioleAI.MoveLucioleAI> GetRoute()
        {
            var route = new List<AI.LucioleAI.MoveLucioleAI>();
            for (int i = 1; i < _chemin.Count; i++)
            {
                route.Add(new AI.LucioleAI.MoveLucioleAI(_chemin[i - 1],
                    new Point(_chemin[i].X - _chemin[i - 1].X, _chemin[i].Y - _chemin[i - 1].Y)));
            }
            return route;
        }

        internal static IEnumerable<Point> Voisins(Point p)
        {
            yield return new Point(p.X + 1, p.Y);
            yield return new Point(p.X - 1, p.Y);
            yield return new Point(p.X, p.Y - 1);
            yield return new Point(p.X, p.Y + 1);
        }
    }
}
