/*
 * Edits a Dalle by adding a Type choice and an Activation choice to the fields DialogLinkedObject
 * provides. InitializeValue copies an existing Dalle into the controls, and the caller reads the
 * two typed properties back after the dialog closes.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    public class DialogDalle : DialogLinkedObject, IDialogLinkedObject<Dalle>
    {
        private readonly ComboBox _type;
        private readonly ComboBox _activation;

        public DialogDalle()
            : base("Dalle")
        {
            _type = AddChoix("Type", Dalle.DalleType.Normal, Dalle.DalleType.Jumelle, Dalle.DalleType.AI);
            _activation = AddChoix("Activation", Dalle.DalleActivation.Pression, Dalle.DalleActivation.Onoff, Dalle.DalleActivation.Unique);
        }

        public Dalle.DalleType Type { get { return (Dalle.DalleType)_type.SelectedItem; } }
        public Dalle.DalleActivation Activation { get { return (Dalle.DalleActivation)_activation.SelectedItem; } }

        public void InitializeValue(Dalle dalle)
        {
            // The base call fills the shared fields, so this method only sets its own two lists.
            base.InitializeValue(dalle);
            _type.SelectedItem = dalle.Type;
            _activation.SelectedItem = dalle.Activation;
        }
    }
}
