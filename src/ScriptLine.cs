/*
 * Pairs a command name with its argument objects as one script entry.
 */
namespace Papyrus
{
    public struct ScriptLine
    {
        public object[] Args;
        public string Cmd;

        public ScriptLine(string cmd, object[] args)
        {
            Cmd = cmd;
            Args = args;
        }
    }
}
