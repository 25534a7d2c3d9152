// Stand-in for the Glyph engine: one labelled value line of the status overlay.
namespace Glyph.Tools
{
    public class StatusDisplayText
    {
        public string Label { get; }
        public string Text { get; set; } = "";

        public StatusDisplayText(string label)
        {
            Label = label;
        }
    }
}
