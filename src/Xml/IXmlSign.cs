/*
 * Contract whose Sign method receives a root XElement and returns nothing.
 */
using System.Xml.Linq;

namespace Moonlit.Xml
{
    public interface IXmlSign
    {
        void Sign( XElement root);
    }
}
