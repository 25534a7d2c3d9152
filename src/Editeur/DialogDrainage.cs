/*
 * Edits a Drainage: a length, a type and an energy flag on top of the shared linked-object fields.
 * One InitializeValue overload prepares a new drainage and the other copies an existing one in.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    public class DialogDrainage : DialogLinkedObject, IDialogLinkedObject<Drainage>
    {
        private readonly NumericUpDown _longueur;
        private readonly ComboBox _type;
        private readonly CheckBox _energie;

        public DialogDrainage()
            : base("Drainage")
        {
            _longueur = AddNombre("Longueur", 1, 1000);
            _type = AddChoix("Type", Drainage.DrainageType.Jumelle, Drainage.DrainageType.AI);
            _energie = AddField("Energie", new CheckBox());
        }

        public int Longueur { get { return (int)_longueur.Value; } }
        public Drainage.DrainageType Type { get { return (Drainage.DrainageType)_type.SelectedItem; } }
        public bool Energie { get { return _energie.Checked; } }

        /// <summary>
        /// Nouveau drainage, actif comme par défaut, sur toute la place libre sous la case.
        /// </summary>
        public void InitializeValue(int longueurLibre)
        {
            ActiveBox.Checked = true;
            // Maximum is set before Value because NumericUpDown throws on a Value above Maximum.
            // For example, with longueurLibre 1500, Maximum becomes 1500 and then Value 1500,
            // whereas setting Value first against the limit of 1000 would fail.
            _longueur.Maximum = longueurLibre;
            _longueur.Value = longueurLibre;
        }

        public void InitializeValue(Drainage drainage)
        {
            base.InitializeValue(drainage);
            // The stored length must lie between 1 and the current Maximum, or NumericUpDown
            // throws.
            _longueur.Value = drainage.Longueur;
            _type.SelectedItem = drainage.Type;
            _energie.Checked = drainage.Energie;
        }
    }
}
