/*
 * Contract producing an XElement representation of an object.
 */
using System.Xml.Linq;

namespace Moonlit.Xml
{
    public interface IXmlSerializableObject
    {
        XElement ToXml();
    }
}
