/*
 * An interactive scenery object that a Jumelle selects by pointing her active aimer at it, and
 * then activates to switch on a named trigger. VerifZonage runs the aim test and stores the result
 * in Select. VerifAction reads that stored Select, so it depends on a zoning check having run
 * before it. While the object is selected, Draw also shows a text label holding ActionName, which
 * Update places 5 pixels to the right of the hitbox width.
 */
using Glyph;
using Glyph.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Papyrus
{
    public class DecorObject : InteractiveObject
    {
        public virtual string ActionName { get; set; }
        public virtual string TriggerName { get; set; }
        protected TextSprite ActionText { get; set; }

        /// <summary>
        /// The label is created and colored in the constructor so that LoadContent can load its
        /// content later.
        /// </summary>
        public DecorObject()
        {
            ActionText = new TextSprite();
            ActionText.Initialize();
            ActionText.Color = Color.Black;
        }

        public override void Initialize()
        {
            base.Initialize();
            TriggerName = "";
            ActionName = "";
        }

        public override void LoadContent(ContentLibrary ressources)
        {
            base.LoadContent(ressources);
            ActionText.LoadContent(ressources, "actionInterObject");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            ActionText.Text = ActionName;
            ActionText.Position = Position.Add(Hitbox.Width + 5, 0);
        }

        public override bool VerifZonage(PlatformCharacter perso, GameTime gameTime)
        {
            // Only a Jumelle with an active aimer can select the object. Any other character
            // returns false here and leaves Select unchanged.
            if (!(perso is Jumelle) || !((perso as Jumelle).Viseur.Actif))
                return false;

            Viseur viseur = (perso as Jumelle).Viseur;
            bool verif = false;

            // Verification collision viseur (permet de gagner en performance, vu que si la distance 
            // objet/perso > 500, le viseur ne peut pas toucher
            if (Texture != null)
            {
                // Beyond 500 units the aimer cannot reach the object, so the angle math is
                // skipped.
                float distance = Vector2.Distance(Center, perso.Center);
                if (distance <= 500)
                {
                    if (viseur.IsMvmt || viseur.IsCible)
                    {
                        // The aimer covers a cone of π/6 (30°) on each side of its angle.
                        double min = viseur.Angle - MathHelper.Pi / 6;
                        double max = viseur.Angle + MathHelper.Pi / 6;

                        // Angles are measured clockwise from straight up, with Y growing downward.
                        // An object directly above gives 0, one to the right at the same height
                        // gives -asin(1)+π = π/2, one below gives π, and one to the left gives
                        // 3π/2.
                        double angle;
                        if (Center.Y - perso.Center.Y >= 0)
                            angle = -Math.Asin((Center.X - perso.Center.X)/distance) + Math.PI;
                        else
                            angle = Math.Asin((Center.X - perso.Center.X)/distance);
                        if (angle < 0)
                            angle += 2*Math.PI;

                        // The bounds and the angle are brought into [0, 2π) so they compare on one
                        // scale. For example, an aimer angle of 0.1 gives min = 0.1 - 0.524 =
                        // -0.424, which becomes 5.859.
                        if (min < 0)
                            min += 2*Math.PI;
                        if (max < 0)
                            max += 2*Math.PI;

                        angle = angle%(2*Math.PI);
                        min = min%(2*Math.PI);
                        max = max%(2*Math.PI);

                        // When the cone straddles 0 (max in the first quarter, min in the last), a
                        // hit lies outside the gap between them. With the 0.1 example, max = 0.624
                        // and min = 5.859, so the test is angle ≤ 0.624 or angle ≥ 5.859.
                        // Otherwise a plain range check is used.
                        if (max <= Math.PI/2 && min >= 3*Math.PI/2)
                        {
                            if (angle <= max || angle >= min)
                            {
                                verif = true;
                                viseur.IsCible = true;
                            }
                        }
                        else
                        {
                            if (angle >= min && angle <= max)
                            {
                                verif = true;
                                viseur.IsCible = true;
                            }
                        }                        
                    }
                }
            }

            // Whenever the aimer check runs, Select is overwritten, so an object outside the cone
            // this time is deselected.
            Select = verif;
            return Select;
        }

        public override bool VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers)
        {
            if (!Select)
                return false;
            // Activates the trigger whose name is TriggerName, looked up through the
            // TriggerManager indexer.
            triggers[TriggerName].Actif = true;
            return true;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            if (Select)
                ActionText.Draw(spriteBatch);
        }
    }
}
