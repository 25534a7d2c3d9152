using Glyph;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;

namespace Papyrus
{
    /// <summary>
    /// Base for objects the player can select and act on. Select is cleared each frame and must be
    /// set again during the frame.
    /// </summary>
    public abstract class InteractiveObject : GameObject
    {
        protected bool PreviousSelect;

        /// <summary>
        /// Si le curseur de Jem est au dessus d'un millieu des cases sélectionnées.
        /// Et que le perso se rapproche à moins d'une case de sa position.
        /// </summary>
        public abstract bool VerifZonage(PlatformCharacter perso, GameTime gameTime);

        [XmlIgnore]
        public bool Select { get; set; }

        /// <summary> Dépend du PreviousSelect. </summary>
        public abstract bool VerifAction(Jumelle perso, GameTime gameTime, TriggerManager triggers);

        public override void Update(GameTime gameTime)
        {
            // Keeps last frame's selection before clearing it, so VerifAction can react to it.
            PreviousSelect = Select;

            Select = false;

            base.Update(gameTime);
        }
    }
}
