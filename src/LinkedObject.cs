/*
 * Gives grid-placed objects a channel, an active state and an optional inversion, and round-trips
 * them through XML. ReadXml reads a key collection and passes it to the virtual
 * Initialize(XmlCollection). WriteXml writes the collection built by GenerateXmlCollection. A
 * subclass that adds keys must therefore override both with matching names.
 */
using Glyph.Xml;
using Microsoft.Xna.Framework;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Papyrus
{
    public abstract class LinkedObject : InteractiveObject, IXmlCollectable, IXmlSerializable
    {
        /// <summary>
        /// Récepteur : Active immédiatement. ; Émetteur : Première activation
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Numéro du canal (Identifiant de couleur).
        /// </summary>
        public int Canal { get; set; }

        /// <summary>
        /// Permet de renverser le signal envoyé par le récepteur.
        /// </summary>
        public bool InvertedSignal { get; set; }

        /// <summary>
        /// Pour les récepteurs.
        /// Définit le nouvel état du récepteur.
        /// </summary>
        [XmlIgnore]
        public virtual bool Input
        {
            set
            {
                // Uses XOR with InvertedSignal. With inversion on, input true gives Active false
                // and input false gives Active true.
                Active = value ^ InvertedSignal;
            }
        }
        
        public XmlSchema GetSchema()
        {
            return null; // Aucune description xsd des attributs.
        }

        public void ReadXml(XmlReader reader)
        {
            XmlLoader loader = new XmlLoader(reader);

            Initialize(loader.ReadCollection());

            loader.End();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSaver saver = new XmlSaver(writer);

            saver.WriteCollection(GenerateXmlCollection());
        }

        public virtual XmlCollection GenerateXmlCollection()
        {
            // These keys must match the ones read in Initialize(XmlCollection).
            return new XmlCollection
            {
                { "X", Case.X },
                { "Y", Case.Y },
                { "Active", Active },
                { "Canal", Canal },
                { "InvertedSignal", InvertedSignal }
            };
        }

        public virtual void Initialize(XmlCollection c)
        {
            Initialize(c.Get<bool>("Active"), c.Get<int>("Canal"), c.Get<bool>("InvertedSignal"),
                c.Get<int>("X"), c.Get<int>("Y"));
        }

        protected void Initialize(bool active = false, int canal = 0, bool invertedSignal = false, int x = 0, int y = 0)
        {
            // base.Initialize runs before the fields are set, so the values passed here are the
            // ones that remain afterward.
            base.Initialize();
            Active = active;
            Canal = canal;
            InvertedSignal = invertedSignal;
            Case = new Point(x, y);
        }

        /// <summary>
        /// Grid cell of the object; Diapason derives its Position from it.
        /// </summary>
        public Point Case { get; set; }
    }
}
