using System.Windows.Forms;

namespace Papyrus.Editeur
{
    /// <summary>
    /// Partie commune des dialogues d'objets liés : Actif, Signal inversé, Canal. OK répond Yes
    /// (créer ou remplacer), Supprimer répond No. Un dialogue neuf montre les valeurs d'un objet
    /// neuf ; par contravariance, il sert tel quel pour un objet sans champ propre.
    /// </summary>
    public class DialogLinkedObject : DialogChamps, IDialogLinkedObject<LinkedObject>
    {
        protected readonly CheckBox ActiveBox;
        private readonly CheckBox _invertedBox;
        private readonly NumericUpDown _canal;

        protected DialogLinkedObject(string titre)
            : base(titre)
        {
            AddBouton("OK", DialogResult.Yes);
            AddBouton("Supprimer", DialogResult.No);
            AddBouton("Annuler", DialogResult.Cancel);
            ActiveBox = AddField("Actif", new CheckBox());
            _invertedBox = AddField("Signal inversé", new CheckBox());
            _canal = AddNombre("Canal", 0, 9);
        }

        public bool Active { get { return ActiveBox.Checked; } }
        public bool InvertedSignal { get { return _invertedBox.Checked; } }
        public int Canal { get { return (int)_canal.Value; } }

        /// <summary>
        /// Objet neuf : les champs sont déjà à ses valeurs par défaut.
        /// </summary>
        public void InitializeValue()
        {
        }

        public void InitializeValue(LinkedObject o)
        {
            ActiveBox.Checked = o.Active;
            _invertedBox.Checked = o.InvertedSignal;
            _canal.Value = o.Canal;
        }
    }
}
