/*
 * Editor dialog contract: it fills itself empty or from a linked object, shows modally, then
 * exposes active, inversion and channel.
 */
using System.Windows.Forms;

namespace Papyrus.Editeur
{
    public interface IDialogLinkedObject<in T> where T : LinkedObject
    {
        bool Active { get; }
        bool InvertedSignal { get; }
        int Canal { get; }
        
        void InitializeValue();
        void InitializeValue(T t);
        DialogResult ShowDialog();
    }
}
