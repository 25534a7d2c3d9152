/*
 * Adds an emitter side to LinkedObject: Output is Active XOR InvertedSignal. EventNow is a
 * per-frame flag cleared at the start of each Update, so it is only seen as true if something sets
 * it after that clear.
 */
using Glyph;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;

namespace Papyrus
{
    public abstract class SwitchObject : LinkedObject
    {
        /// <summary>
        /// Récepteur : Initialisé qu'à l'activation.
        /// </summary>
        [XmlIgnore]
        public bool EventNow { get; set; }

        /// <summary>
        /// Émetteur : Signal Actif / Inactif.
        /// </summary>
        [XmlIgnore]
        public virtual bool Output
        {
            get
            {
                // For example, with Active true and InvertedSignal true, the output is false.
                return Active ^ InvertedSignal;
            }
        }

        public override void Update(GameTime gameTime)
        {
            EventNow = false;
            base.Update(gameTime);
        }
    }
}
