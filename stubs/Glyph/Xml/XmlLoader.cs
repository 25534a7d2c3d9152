// Stand-in for the Glyph engine: reads an XmlCollection from the attributes of the current element.
using System.Xml;

namespace Glyph.Xml
{
    public class XmlLoader
    {
        private readonly XmlReader _reader;

        public XmlLoader(XmlReader reader)
        {
            _reader = reader;
        }

        public XmlCollection ReadCollection()
        {
            var collection = new XmlCollection();
            if (_reader.MoveToFirstAttribute())
            {
                do
                    collection.Add(_reader.Name, _reader.Value);
                while (_reader.MoveToNextAttribute());
            }
            _reader.MoveToElement();
            return collection;
        }

        // Consumes the element, as IXmlSerializable.ReadXml must.
        public void End()
        {
            _reader.MoveToElement();
            _reader.Skip();
        }
    }
}
