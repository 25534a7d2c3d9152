/*
 * Defines an abstract platform character whose movement depends on an energy stock, and resolves
 * its collisions against the tile grid of a structure. Each frame, Update advances the
 * StockEnergie before the base character update. CollisionStructure walks every tile under the
 * hitbox and asks ConditionCollisionPara whether that tile blocks. For each blocking tile, it
 * passes a side and the overlap size to TraitementObstacle. Whether Barriere tiles block depends
 * on IsFatigue and on the stock's NoirActive flag.
 */
using System;
using System.Linq;
using Glyph;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;


namespace Papyrus
{
    public abstract class EnergiePerso : PlatformCharacter
    {
        /// <summary>
        /// Computed by each subclass and excluded from XML serialization; only the settable
        /// StockEnergie property carries energy state.
        /// </summary>
        [XmlIgnore]
        public abstract bool IsFatigue { get; }



        public StockEnergie StockEnergie{get; set;}

        protected EnergiePerso(int energieMax)
        {
            // The stock is built once here with its maximum, so subclasses choose the cap through
            // this constructor.
            StockEnergie = new StockEnergie(energieMax);
        }

        public override void Initialize(int x, int y, int couche)
        {
            base.Initialize(x, y, couche);
        }

        public virtual void Initialize(Checkpoint cp)
        {
            // Maps a checkpoint's position and layer onto the coordinate overload, so respawning
            // reuses the same setup path.
            Initialize(cp.X, cp.Y, cp.Layer);
        }

        public virtual void Update(GameTime gameTime, Niveau lvl)
        {
            // The energy stock is advanced before the base update within the same frame.
            StockEnergie.Update(gameTime);
            base.Update(gameTime, lvl);
        }


        public void CollisionStructure(Structure structure)
        {
            ObstructionType threeWayType = ObstructionType.None;
            // Cases is indexed [row][column], so X divides into a column and Y into a row. Right
            // and bottom use X+Width and Y+Height, so a hitbox ending exactly on a tile boundary
            // also includes the next tile. With a case size of 16, X=40 and Width=20 span columns
            // 2 to 3.
            int xCaseLeft = Hitbox.X / PapyrusGame.CaseSize;
            int yCaseTop = Hitbox.Y / PapyrusGame.CaseSize;
            int xCaseRight = (Hitbox.X + Hitbox.Width) / PapyrusGame.CaseSize;
            int yCaseBottom = (Hitbox.Y + Hitbox.Height) / PapyrusGame.CaseSize;

            // Indices are clamped to the grid, with Cases[0].Length taken as the width. A hitbox
            // lying fully outside still tests the nearest edge tiles.
            if (xCaseLeft < 0) xCaseLeft = 0;
            if (xCaseLeft >= structure.Cases[0].Length) xCaseLeft = structure.Cases[0].Length - 1;
            if (yCaseTop < 0) yCaseTop = 0;
            if (yCaseTop >= structure.Cases.Length) yCaseTop = structure.Cases.Length - 1;

            if (xCaseRight < 0) xCaseRight = 0;
            if (xCaseRight >= structure.Cases[0].Length) xCaseRight = structure.Cases[0].Length - 1;
            if (yCaseBottom < 0) yCaseBottom = 0;
            if (yCaseBottom >= structure.Cases.Length) yCaseBottom = structure.Cases.Length - 1;


            for (int i = yCaseTop; i <= yCaseBottom; i++)
                for (int j = xCaseLeft; j <= xCaseRight; j++)
                {
                    if (ConditionCollisionPara(structure.Cases, i, j))
                    {
                        // Intersection of the hitbox and tile (i, j). With size 16, the tile spans
                        // x 32–48 and y 16–32. A hitbox at x 40–60, y 28–58 then overlaps 8 wide
                        // and 4 tall.
                        int top = Math.Max(Hitbox.Top, i * PapyrusGame.CaseSize);
                        int bottom = Math.Min(Hitbox.Bottom, i * PapyrusGame.CaseSize + PapyrusGame.CaseSize);
                        int left = Math.Max(Hitbox.Left, j * PapyrusGame.CaseSize);
                        int right = Math.Min(Hitbox.Right, j * PapyrusGame.CaseSize + PapyrusGame.CaseSize);


                        // A wider-than-tall overlap is resolved vertically, so the example above
                        // takes this branch.
                        if ((right - left) > (bottom - top))
                        {
                            bool check = false;
                            // Looks for another blocking tile in the same column within the
                            // hitbox's rows. Such a stack forms a wall, so the contact is treated
                            // as a side instead.
                            for (int k = yCaseTop; k <= yCaseBottom; k++)
                            {
                                if (k != i)
                                {
                                    if (ConditionCollisionPara(structure.Cases, k, j))
                                        check = true;
                                }
                            }

                            // In the example, the hitbox top 28 is below the tile top 16, so this
                            // test fails. The bottom test (58 >= 32) passes and yields
                            // BottomBlocked when no stack is found.
                            if (Hitbox.Top <= i * PapyrusGame.CaseSize)
                            {
                                if (check)
                                {
                                    if (Hitbox.Left <= j * PapyrusGame.CaseSize)
                                        threeWayType = ObstructionType.LeftBlocked;
                                    else
                                        threeWayType = ObstructionType.RightBlocked;
                                }
                                else
                                {
                                    threeWayType = ObstructionType.TopBlocked;
                                }
                            }
                            else if (Hitbox.Bottom >= i * PapyrusGame.CaseSize + PapyrusGame.CaseSize)
                            {
                                if (check)
                                {
                                    if (Hitbox.Left <= j * PapyrusGame.CaseSize)
                                        threeWayType = ObstructionType.LeftBlocked;
                                    else
                                        threeWayType = ObstructionType.RightBlocked;
                                }
                                else
                                {
                                    threeWayType = ObstructionType.BottomBlocked;
                                }
                            }
                        }
                        else
                        {
                            bool check = false;
                            // Same wall test along the row, used when the overlap is taller than
                            // wide. A run of blocking tiles there forms a floor or ceiling, so the
                            // contact becomes vertical.
                            for (int k = xCaseLeft; k <= xCaseRight; k++)
                            {
                                if (k != j)
                                {
                                    if (ConditionCollisionPara(structure.Cases, i, k))
                                        check = true;
                                }
                            }

                            if (Hitbox.Left <= j * PapyrusGame.CaseSize)
                            {
                                if (check)
                                {
                                    if (Hitbox.Top <= i * PapyrusGame.CaseSize)
                                        threeWayType = ObstructionType.TopBlocked;
                                    else
                                        threeWayType = ObstructionType.BottomBlocked;
                                }
                                else
                                {
                                    threeWayType = ObstructionType.LeftBlocked;
                                }
                            }
                            else
                            {
                                if (check)
                                {
                                    if (Hitbox.Top <= i * PapyrusGame.CaseSize)
                                        threeWayType = ObstructionType.TopBlocked;
                                    else
                                        threeWayType = ObstructionType.BottomBlocked;
                                }
                                else
                                {
                                    threeWayType = ObstructionType.RightBlocked;
                                }
                            }
                        }

                        // Called once per blocking tile, so several overlapping tiles each adjust
                        // the character in turn, with the overlap width and height as the amounts.
                        TraitementObstacle(threeWayType, right - left, bottom - top);
                    }
                }
        }

        /// <summary>
        /// Indique si une case est infranchissable lors de la collision du perso avec les
        /// structures.
        /// </summary>
        /// <param name="cases">Tableau de cases</param>
        /// <param name="i">Indice y de la case</param>
        /// <param name="j">Indice x de la case</param>
        /// <returns>true si la case est infranchissable</returns>
        public virtual bool ConditionCollisionPara(Case[][] cases, int i, int j)
        {
            // Plein tiles always block. Barriere tiles block unless the character is fatigued, but
            // they still block while NoirActive is true even when fatigued.
            return cases[i][j] == Case.Plein ||
                (cases[i][j] == Case.Barriere && ((IsFatigue == false || StockEnergie.NoirActive == true)));
        }
    }
}
