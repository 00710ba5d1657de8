/*
 * Contract for populating an object from an XElement.
 */
using System.Xml.Linq;

namespace Moonlit.Xml
{
    public interface IXmlDeserializableObject
    {
        void FromXml(XElement ele);
    }
}
