/*
 * Edits a FleurEnergie's light count, 1 to 3, besides the shared linked-object fields. A stored
 * Nombre outside that range makes InitializeValue throw.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    public class DialogFleur : DialogLinkedObject, IDialogLinkedObject<FleurEnergie>
    {
        private readonly NumericUpDown _nombre;

        public DialogFleur()
            : base("Fleur")
        {
            _nombre = AddNombre("Lumières", 1, 3);
        }

        public int Nombre { get { return (int)_nombre.Value; } }

        public void InitializeValue(FleurEnergie fleur)
        {
            base.InitializeValue(fleur);
            _nombre.Value = fleur.Nombre;
        }
    }
}
