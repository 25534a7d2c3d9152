// Stand-in for the Glyph engine: an object that saves and restores itself as a key/value collection.
namespace Glyph.Xml
{
    public interface IXmlCollectable
    {
        XmlCollection GenerateXmlCollection();
        void Initialize(XmlCollection collection);
    }
}
