// Stand-in for the Glyph engine: the texts of the current culture and of the edited level.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Glyph.Localization
{
    public class LanguageFile
    {
        public CultureInfo Culture { get; private set; }
        /// <summary>Level texts, one per line of the level's .text file.</summary>
        public List<string> Texts { get; } = new List<string>();

        public static LanguageFile LoadContent(CultureInfo culture)
        {
            return new LanguageFile { Culture = culture };
        }

        /// <summary>
        /// Reads fileName + ".text" (UTF-8, one text per line) when it exists; otherwise the level has no texts.
        /// </summary>
        public void LoadLevelEditorText(string fileName)
        {
            Texts.Clear();
            var path = fileName + ".text";
            if (File.Exists(path))
                Texts.AddRange(File.ReadAllLines(path, Encoding.UTF8));
        }
    }
}
