/*
 * Runs the AI on small grids drawn as text for a fixed number of frames. It then checks where the
 * AI ends up, which behaviour it switches to and which moves its route held. Niveau turns rows of
 * characters into a grid, and PlacerAI and PlacerJoueur turn cell coordinates into world
 * positions. Jouer feeds the same level and player to the AI on every frame and watches its
 * Itineraire for one action.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Papyrus.Tests
{
    public class AITests
    {
        /// <summary>
        /// Every Update gets the same 16 ms of elapsed time, so a run of N frames always covers N ×
        /// 16 ms.
        /// </summary>
        private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        // A ledge (columns 6 to 11, standing row 5) over a floor (standing row 10).
        private static readonly string[] Corniche =
        {
            "............",
            "............",
            "............",
            "............",
            "............",
            "............",
            "......######",
            "............",
            "............",
            "............",
            "............",
            "############"
        };

        /// <summary>
        /// Each string is one row, so the grid is indexed Cases[y][x]. '#' becomes Case.Plein and
        /// every other character becomes Case.Vide; in Corniche, row 6 is solid from column 6 to
        /// column 11.
        /// </summary>
        private static NiveauPara Niveau(params string[] lignes)
        {
            var lvl = new NiveauPara();
            lvl.Structure.Cases = lignes.Select(l => l.Select(c => c == '#' ? Case.Plein : Case.Vide).ToArray()).ToArray();
            return lvl;
        }

        // Positions put the feet on the bottom of cell (x, y), through the characters' collision masks.
        private static AI PlacerAI(int x, int y)
        {
            var ai = new AI();
            // Cells are 100 units square, so cell (9, 5) gives the position (675, 24).
            ai.Initialize(x*100 - 225, (y + 1)*100 - 576, 0);
            return ai;
        }

        private static Joueur PlacerJoueur(int x, int y)
        {
            Joueur joueur = Joueur.DefinirMode(JoueurMode.Jem);
            // The player's offsets differ from the AI's: cell (0, 10) gives (-204, 629).
            joueur.Initialize(x*100 - 204, (y + 1)*100 - 471, 0);
            return joueur;
        }

        /// <summary>
        /// Returns true if the action was in the route on any frame, even when the AI has already
        /// carried it out and dropped it by the last frame.
        /// </summary>
        private static bool Jouer(AI ai, Niveau lvl, Joueur joueur, AI.ActionAI action, int frames = 1000)
        {
            var vue = false;
            for (int i = 0; i < frames; i++)
            {
                ai.Update(Frame, lvl, joueur);
                vue |= ai.Itineraire.Any(m => m.Action == action);
            }
            return vue;
        }

        [Fact]
        public void SuivreDescendDeLaCornicheJusquAuJoueur()
        {
            AI ai = PlacerAI(9, 5);
            ai.Comportement = ComportementTypeIA.Suivre;

            bool chute = Jouer(ai, Niveau(Corniche), PlacerJoueur(0, 10), AI.ActionAI.Tomber);

            // It lands in column 5 and walks on until it is within 400 units of the player.
            Assert.True(chute);
            Assert.Equal(10, ai.PosPara.Y);
            Assert.InRange(ai.PosPara.X, 1, 4);
        }

        [Fact]
        public void DestinationSurLaCornicheAtteinteParTeleportation()
        {
            // The AI starts on the floor, and the target is a ledge cell. The test expects a
            // teleport move to reach it, after which the AI switches to waiting.
            AI ai = PlacerAI(2, 10);
            ai.DestinationPara = new Point(9, 5);
            ai.Comportement = ComportementTypeIA.Destination;

            bool teleportation = Jouer(ai, Niveau(Corniche), PlacerJoueur(0, 10), AI.ActionAI.Teleportation);

            Assert.True(teleportation);
            Assert.Equal(new Point(9, 5), ai.PosPara);
            Assert.Equal(ComportementTypeIA.Attendre, ai.Comportement);
        }

        [Fact]
        public void DestinationEmmureeDonneUnItineraireVide()
        {
            NiveauPara lvl = Niveau(Corniche);
            // Walls the cell (9, 5) in: the ledge under it, solid cells on the other three sides.
            lvl.Structure.Cases[4][9] = Case.Plein;
            lvl.Structure.Cases[5][8] = Case.Plein;
            lvl.Structure.Cases[5][10] = Case.Plein;
            AI ai = PlacerAI(2, 10);
            ai.DestinationPara = new Point(9, 5);
            ai.Comportement = ComportementTypeIA.Destination;

            // Runs only 10 frames, and the return value is not used: with no route found, the AI
            // must stay on its starting cell.
            Jouer(ai, lvl, PlacerJoueur(0, 10), AI.ActionAI.None, 10);

            Assert.Empty(ai.Itineraire);
            Assert.Equal(new Point(2, 10), ai.PosPara);
        }

        [Theory]
        [InlineData(false, ComportementTypeIA.Agressif)]
        [InlineData(true, ComportementTypeIA.Parcours)]
        public void LaVisionDuJoueurEstCoupeeParUnMur(bool mur, ComportementTypeIA attendu)
        {
            NiveauPara lvl = Niveau(Corniche);
            // Row 8 holds both characters' centres.
            if (mur) lvl.Structure.Cases[8][4] = Case.Plein;
            // A route of one point, the AI's own cell, keeps it standing still. Only the line of
            // sight to the player at column 6 then decides its behaviour.
            AI ai = PlacerAI(2, 10);
            ai.Parcours.Add(new Point(2, 10));
            ai.DestinationPara = new Point(2, 10);
            ai.Comportement = ComportementTypeIA.Parcours;

            // Three frames are enough for the AI to switch to Agressif when nothing blocks its
            // view.
            Jouer(ai, lvl, PlacerJoueur(6, 10), AI.ActionAI.None, 3);

            Assert.Equal(attendu, ai.Comportement);
            Assert.Equal(mur, ai.Vision.Collision);
        }
    }
}
