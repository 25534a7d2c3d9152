// Stand-in for the Glyph engine: writes an XmlCollection as attributes of the current element.
using System;
using System.Globalization;
using System.Xml;

namespace Glyph.Xml
{
    public class XmlSaver
    {
        private readonly XmlWriter _writer;

        public XmlSaver(XmlWriter writer)
        {
            _writer = writer;
        }

        public void WriteCollection(XmlCollection collection)
        {
            foreach (var pair in collection)
                _writer.WriteAttributeString(pair.Key, Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
        }
    }
}
