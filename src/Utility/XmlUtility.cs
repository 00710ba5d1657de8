/*
 * Reads typed values from child elements with a fallback, and builds filtered, sorted or signed
 * copies of an element. Each Element overload returns the default when the named child is absent
 * and otherwise converts the child's text, passing the default on to conversion helpers. The
 * copying methods build a new element from the name and child elements alone.
 */
using System.Xml.Serialization;
using System.Xml.Linq;
using Moonlit.Xml;

namespace Moonlit.Utility;

public static class XmlUtility
{
    public static DateTime Element(this XElement element, string childElementName, DateTime defaultValue, DateTimeFormat format = DateTimeFormat.Normal)
    {
        var item = element.Element(childElementName);
        return item == null ? defaultValue : item.Value.ToDateTime(defaultValue, format);
    }

    public static decimal Element(this XElement element, string childElementName, decimal defaultValue)
    {
        var item = element.Element(childElementName);
        // TryParse uses the current culture, so the decimal separator follows it; text that does
        // not parse gives the default.
        return item == null ? defaultValue : decimal.TryParse(item.Value, out var result) ? result : defaultValue;
    }

    public static bool Element(this XElement element, string childElementName, bool defaultValue)
    {
        var item = element.Element(childElementName);
        return item == null ? defaultValue : item.Value.ToBoolean(defaultValue);
    }

    public static string Element(this XElement element, string childElementName, string defaultValue)
    {
        var item = element.Element(childElementName);
        // XElement.Value is never null, so an empty child gives an empty string, not the default.
        return item == null ? defaultValue : item.Value ?? defaultValue;
    }

    public static int Element(this XElement element, string childElementName, int defaultValue)
    {
        var item = element.Element(childElementName);
        return item == null ? defaultValue : item.Value.ToInt32(defaultValue);
    }

    public static XElement Sign(this XElement element, IXmlSign xmlSign)
    {
        // Serializing and re-parsing gives an independent copy, so signing does not touch the
        // caller's element.
        var cloneXElement = XElement.Parse(element.ToString());
        xmlSign.Sign(cloneXElement);
        return cloneXElement;
    }

    /// <summary>
    /// 兄弟元素按标签名称排序
    /// </summary>
    public static XElement SortByElementNames(this XElement element)
    {
        // Only the name and child elements are kept, so root attributes and text are dropped;
        // names compare as "{namespace}local" strings.
        return new XElement(element.Name, element.Elements().OrderBy(x => x.Name.ToString()));
    }

    /// <summary>
    /// 删除null的元素
    /// </summary>
    public static XElement TrimEmpty(this XElement element)
    {
        // IsEmpty is true only for self-closing elements, so <a/> is removed but <a></a> stays;
        // only direct children are filtered.
        return new XElement(element.Name, element.Elements().Where(x => !x.IsEmpty));
    }

    public static XElement Where(this XElement element, Func<XElement, bool> filter)
    {
        return new XElement(element.Name, element.Elements().Where(filter));
    }
}
