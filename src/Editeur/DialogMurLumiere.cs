/*
 * Edits a MurLumiere's length besides the shared linked-object fields. The int overload sizes a
 * new wall, and the other overload copies an existing wall's length in.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    public class DialogMurLumiere : DialogLinkedObject, IDialogLinkedObject<MurLumiere>
    {
        private readonly NumericUpDown _longueur;

        public DialogMurLumiere()
            : base("Mur de lumière")
        {
            _longueur = AddNombre("Longueur", 1, 1000);
        }

        public int Longueur { get { return (int)_longueur.Value; } }

        /// <summary>
        /// Nouveau mur, sur toute la place libre sous la case.
        /// </summary>
        public void InitializeValue(int longueurLibre)
        {
            // Maximum goes first because NumericUpDown rejects a Value above Maximum. With
            // longueurLibre 1200, this raises the limit from 1000 to 1200 before the value is set.
            _longueur.Maximum = longueurLibre;
            _longueur.Value = longueurLibre;
        }

        public void InitializeValue(MurLumiere mur)
        {
            base.InitializeValue(mur);
            _longueur.Value = mur.Longueur;
        }
    }
}
