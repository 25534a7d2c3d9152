/*
 * Asks for three whole numbers, each from 0 to 100000, under caller-given labels, with OK and
 * Cancel buttons.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Demande trois nombres positifs, par exemple la position X, Y et la couche d'un checkpoint.
    /// </summary>
    public class DialogNbTriple : DialogChamps
    {
        private readonly NumericUpDown[] _nombres;

        public DialogNbTriple(string titre, string label1, string label2, string label3)
            : base(titre)
        {
            // The array keeps the boxes in label order, and Resultat and InitializeValue both rely
            // on that order.
            _nombres = new[] { AddNombre(label1, 0, 100000), AddNombre(label2, 0, 100000), AddNombre(label3, 0, 100000) };
            AddBouton("OK", DialogResult.OK);
            AddBouton("Annuler", DialogResult.Cancel);
        }

        public int[] Resultat { get { return new[] { (int)_nombres[0].Value, (int)_nombres[1].Value, (int)_nombres[2].Value }; } }

        public void InitializeValue(int premier, int second, int troisieme)
        {
            // Each value must lie in 0 to 100000, or NumericUpDown throws.
            _nombres[0].Value = premier;
            _nombres[1].Value = second;
            _nombres[2].Value = troisieme;
        }
    }
}
