using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;

namespace Papyrus
{
    /// <summary>
    /// Route of the AI over the grid, as a breadth-first search spread over several frames. The
    /// AI walks left or right while on ground and falls down a column while in the air; a
    /// destination that walking cannot reach is reached by a teleport from the nearest cell from
    /// which the firefly can fly to it.
    /// </summary>
    public class PathfinderAI
    {
        // Cells taken off the queue per call to CalculateRoute.
        private const int IterationsParFrame = 500;

        private readonly Case[][] _cases;
        private readonly int _hauteur;
        private readonly Queue<Point> _ouverts = new Queue<Point>();
        private readonly Dictionary<Point, Point> _parents = new Dictionary<Point, Point>();
        private readonly List<Point> _auSol = new List<Point>();
        private Point _depart;
        private Point _arrivee;
        private List<Point> _chemin = new List<Point>();

        public PathfinderAI(Case[][] cases, AI ai)
        {
            _cases = cases;
            // Rows covered by the AI's body above and including its feet cell: 451 gives 5.
            _hauteur = (ai.Hitbox.Height + PapyrusGame.CaseSize - 1)/PapyrusGame.CaseSize;
        }

        public bool IsReady { get; private set; }
        public Stopwatch TimerProcess { get; } = new Stopwatch();

        public void Initialize(Point depart, Point destination)
        {
            _depart = depart;
            _arrivee = destination;
            IsReady = InGrid(depart) && InGrid(destination);
            _ouverts.Enqueue(depart);
            _parents[depart] = depart;
        }

        public bool CalculateRoute()
        {
            TimerProcess.Start();
            for (int n = 0; n < IterationsParFrame && _ouverts.Count > 0; n++)
            {
                Point p = _ouverts.Dequeue();
                if (p == _arrivee)
                {
                    _ouverts.Clear();
                    break;
                }
                if (Solide(p.X, p.Y + 1))
                {
                    _auSol.Add(p);
                    Ouvrir(p, new Point(p.X - 1, p.Y));
                    Ouvrir(p, new Point(p.X + 1, p.Y));
                }
                else
                {
                    Ouvrir(p, new Point(p.X, p.Y + 1));
                }
            }
            bool fin = _ouverts.Count == 0;
            if (fin) _chemin = Chemin();
            TimerProcess.Stop();
            return fin;
        }

        public List<AI.MoveAI> GetRoute()
        {
            var route = new List<AI.MoveAI>();
            for (int i = 1; i < _chemin.Count; i++)
            {
                route.Add(new AI.MoveAI(_chemin[i - 1],
                    new Point(_chemin[i].X - _chemin[i - 1].X, _chemin[i].Y - _chemin[i - 1].Y)));
            }
            return route;
        }

        private void Ouvrir(Point depuis, Point p)
        {
            if (_parents.ContainsKey(p) || !Libre(p.X, p.Y)) return;
            // Walking needs room for the whole body; a fall only enters the cell under the feet.
            if (p.Y == depuis.Y)
            {
                for (int i = 1; i < _hauteur; i++)
                {
                    if (!Libre(p.X, p.Y - i)) return;
                }
            }
            _parents[p] = depuis;
            _ouverts.Enqueue(p);
        }

        private List<Point> Chemin()
        {
            var chemin = new List<Point>();
            Point fin = _arrivee;
            if (!_parents.ContainsKey(_arrivee))
            {
                // Teleport from the first ground cell reached (the nearest one) that lies in the
                // firefly's reach of the destination.
                int saut = _auSol.FindIndex(PorteeLuciole().Contains);
                if (saut < 0) return chemin;
                chemin.Add(_arrivee);
                fin = _auSol[saut];
            }
            for (Point p = fin; p != _depart; p = _parents[p])
            {
                chemin.Insert(0, p);
            }
            chemin.Insert(0, _depart);
            return chemin;
        }

        /// <summary>
        /// Cells joined to the destination through cells the firefly can cross.
        /// </summary>
        private HashSet<Point> PorteeLuciole()
        {
            var portee = new HashSet<Point>();
            if (!InGrid(_arrivee) || AI.ConditionCollisionPathfinding(_cases, _arrivee.Y, _arrivee.X)) return portee;
            var ouverts = new Queue<Point>();
            ouverts.Enqueue(_arrivee);
            portee.Add(_arrivee);
            while (ouverts.Count > 0)
            {
                Point p = ouverts.Dequeue();
                foreach (Point v in PathfinderLucioleAI.Voisins(p))
                {
                    if (InGrid(v) && !AI.ConditionCollisionPathfinding(_cases, v.Y, v.X) && portee.Add(v))
                        ouverts.Enqueue(v);
                }
            }
            return portee;
        }

        private bool InGrid(Point p)
        {
            return p.Y >= 0 && p.Y < _cases.Length && p.X >= 0 && p.X < _cases[p.Y].Length;
        }

        private bool Libre(int x, int y)
        {
            // The shaft of a moving pillar is never safe to stand in.
            return InGrid(new Point(x, y)) && !AI.ConditionCollisionPathfinding(_cases, y, x) &&
                   _cases[y][x] != Case.PathException;
        }

        private bool Solide(int x, int y)
        {
            // Below the grid is the level's bottom border, which holds the AI like ground.
            if (y >= _cases.Length) return true;
            return InGrid(new Point(x, y)) && AI.ConditionCollisionPathfinding(_cases, y, x);
        }
    }
}
