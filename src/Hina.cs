/*
 * A playable twin who can spend one unit of energy to drop a clone at her own position. She gets
 * that unit back when the clone is removed. The clone is built once in Initialize and then reused:
 * CreationClone and SupprimerClone both re-place it at Hina, and CloneActif decides whether it is
 * updated and drawn. Update removes the clone once its energy runs out. GestionCollisionAI
 * compares hitboxes with an AI: touching an aggressive AI costs the shield or ends the game, and
 * an AI following the clone that touches it removes the clone.
 */
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Papyrus
{
    public class Hina : Jumelle
    {
        public bool CloneActif { get; set; }
        public Clone Clone { get; set; }

        public override void Initialize(int x, int y, int couche)
        {
            base.Initialize(x, y, couche);
            // A single clone object is kept for the whole life of the character; only its state is
            // reset afterwards.
            Clone = new Clone();
            CloneActif = false;
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            // Hina's own sprite sheet is loaded before the base adds the aimer, inventory, HUD and
            // shield content.
            LoadContent(ressources, "hina", 4, 8);
            base.LoadContent(ressources);
            Clone.LoadContent(ressources);
        }

        public override void Update(GameTime gameTime, Niveau lvl, AI ai, TriggerManager triggers, bool obscurite)
        {
            base.Update(gameTime, lvl, ai, triggers, obscurite);
            if (!CloneActif) return;

            Clone.Update(gameTime, lvl);
            // When the clone's energy reaches zero, SupprimerClone returns its unit to Hina.
            if (Clone.StockEnergie.Count == 0)
                SupprimerClone();
        }

        public void GestionCollisionAI(Jeu jeu, AI ai)
        {
            // The overlap test treats Hitbox.X and Y as centers: two boxes meet when their
            // half-extents overlap on both axes. For example, X 100 with width 40 against an AI at
            // X 130 with width 20 gives 80 ≤ 140 and 120 ≥ 120, so they overlap on X.
            if ((ai.Comportement == ComportementTypeIA.Agressif) && (Hitbox.X - Hitbox.Width/2 <= ai.Hitbox.X + ai.Hitbox.Width/2 && Hitbox.X + Hitbox.Width/2 >= ai.Hitbox.X - ai.Hitbox.Width/2 &&
                (Hitbox.Y - Hitbox.Height/2 <= ai.Hitbox.Y + ai.Hitbox.Height/2) && (Hitbox.Y + Hitbox.Height/2 >= ai.Hitbox.Y - ai.Hitbox.Height/2)))
            {
                // An active shield absorbs the hit and puts the AI into its transition. Without a
                // shield the game ends.
                if (StockEnergie.BouclierActive)
                {
                    StockEnergie.PerteBouclier();
                    ai.Transition = true;
                    ai.PeriodTransitionAttitude.Init();
                }
                else
                    jeu.GameOver();
            }
            // An AI following the clone that reaches it removes the clone, which refunds Hina's
            // energy, and the AI turns aggressive.
            if ((CloneActif && ai.Comportement == ComportementTypeIA.SuivreClone)
                     && Clone.Hitbox.X - Clone.Hitbox.Width/2 <= ai.Hitbox.X + ai.Hitbox.Width/2 &&
                     Clone.Hitbox.X + Clone.Hitbox.Width/2 >= ai.Hitbox.X - ai.Hitbox.Width/2 &&
                     (Clone.Hitbox.Y - Clone.Hitbox.Height/2 <= ai.Hitbox.Y + ai.Hitbox.Height/2) &&
                     (Clone.Hitbox.Y + Clone.Hitbox.Height/2 >= ai.Hitbox.Y - ai.Hitbox.Height/2))
            {
                SupprimerClone();
                ai.Transition = true;
                ai.Comportement = ComportementTypeIA.Agressif;
            }
        }

        public override void HandleInputPlayer(InputManager input)
        {
            base.HandleInputPlayer(input);
            // No special input is read while an action animation is still running.
            if (!ActionEnCours.IsEnd)
                return;

            // On vérifie les inputs spécifiques à EnergiePerso
            if (input.IsActionDownNow("Special"))
            {
                // Special creates the clone only on the ground, when not fatigued and when no
                // clone exists. If a clone exists, the same key removes it.
                if (OnGround && !IsFatigue && !CloneActif) 
                    CreationClone();
                else if (CloneActif)
                    SupprimerClone();
            }
        }

        public void CreationClone()
        {
            // Costs 1 unit. Because Jumelle's IsFatigue is Count ≤ 2, creation needs at least 3
            // units and leaves at least 2.
            StockEnergie.Remove(1);
            CloneActif = true;
            Clone.Initialize((int)Position.X, (int)Position.Y, Layer, Orientation);
        }

        public void SupprimerClone()
        {
            StockEnergie.Add(Energie.Blanche, 1);
            CloneActif = false;
            Clone.Initialize((int)Position.X, (int)Position.Y, Layer, Orientation);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            if (CloneActif)
            {
                Clone.Draw(spriteBatch);
            }
        }
    }
}
