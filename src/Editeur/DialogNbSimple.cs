/*
 * Asks for one whole number from 1 to 10000 under a caller-given title and label, with OK and
 * Cancel buttons that close the dialog with that result.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Demande un nombre, au moins 1.
    /// </summary>
    public class DialogNbSimple : DialogChamps
    {
        private readonly NumericUpDown _nombre;

        public DialogNbSimple(string titre, string label)
            : base(titre)
        {
            _nombre = AddNombre(label, 1, 10000);
            AddBouton("OK", DialogResult.OK);
            AddBouton("Annuler", DialogResult.Cancel);
        }

        public int Resultat { get { return (int)_nombre.Value; } }
    }
}
