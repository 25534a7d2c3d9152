namespace Papyrus
{
    /// <summary>
    /// A parsed script command name with its arguments.
    /// </summary>
    public struct ScriptLine
    {
        public object[] Args;
        public string Cmd;

        public ScriptLine(string c, object[] a)
        {
            Cmd = c;
            Args = a;
        }
    }
}
