using Glyph;
using Microsoft.Xna.Framework;

namespace Papyrus
{
    /// <summary>
    /// Sight of the AI: a target is seen when it stands in front of the AI, within reach, and no
    /// solid cell of a grid level lies on the line between their centres.
    /// </summary>
    public class VisionAI
    {
        private const float Portee = 1000f;
        // Distance between two points tested along the line of sight.
        private const float PasRayon = 10f;

        private AI _ai;

        /// <summary>
        /// True when the last line of sight tested was blocked by the level.
        /// </summary>
        public bool Collision { get; private set; }

        public void Initialize()
        {
            Collision = false;
        }

        public void Update(AI ai)
        {
            _ai = ai;
        }

        public bool VerifVision(Niveau lvl, Sprite target)
        {
            Vector2 rayon = target.Center - _ai.Center;
            Collision = lvl is NiveauPara && RayonBloque(lvl.AsNiveauPara.Structure.Cases, _ai.Center, rayon);
            bool devant = _ai.Orientation == Orientation.Left ? rayon.X <= 0 : rayon.X >= 0;
            return devant && rayon.Length() <= Portee && !Collision;
        }

        private bool RayonBloque(Case[][] cases, Vector2 origine, Vector2 rayon)
        {
            int nbPas = (int)(rayon.Length()/PasRayon) + 1;
            for (int n = 0; n <= nbPas; n++)
            {
                Vector2 point = origine + rayon*(n/(float)nbPas);
                int i = (int)(point.Y/PapyrusGame.CaseSize);
                int j = (int)(point.X/PapyrusGame.CaseSize);
                if (point.Y >= 0 && point.X >= 0 && i < cases.Length && j < cases[i].Length &&
                    _ai.ConditionCollisionPara(cases, i, j))
                    return true;
            }
            return false;
        }
    }
}
