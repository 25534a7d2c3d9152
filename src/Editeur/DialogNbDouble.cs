/*
 * Asks for two whole numbers, each from 1 to 10000, under a caller-given title and labels, with OK
 * and Cancel buttons.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Demande deux nombres d'au moins 1, par exemple la largeur et la hauteur d'une grille.
    /// </summary>
    public class DialogNbDouble : DialogChamps
    {
        private readonly NumericUpDown _premier;
        private readonly NumericUpDown _second;

        public DialogNbDouble(string titre, string label1, string label2)
            : base(titre)
        {
            _premier = AddNombre(label1, 1, 10000);
            _second = AddNombre(label2, 1, 10000);
            AddBouton("OK", DialogResult.OK);
            AddBouton("Annuler", DialogResult.Cancel);
        }

        /// <summary>
        /// Read after OK, in label order; for example, width 20 and height 15 give {20, 15}.
        /// </summary>
        public int[] Resultat { get { return new[] { (int)_premier.Value, (int)_second.Value }; } }

        public void InitializeValue(int premier, int second)
        {
            // Values outside 1 to 10000 throw, as NumericUpDown checks its range.
            _premier.Value = premier;
            _second.Value = second;
        }
    }
}
