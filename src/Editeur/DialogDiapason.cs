namespace Papyrus.Editeur
{
    /// <summary>
    /// Un diapason n'a que les champs communs.
    /// </summary>
    public class DialogDiapason : DialogLinkedObject
    {
        public DialogDiapason()
            : base("Diapason")
        {
        }
    }
}
