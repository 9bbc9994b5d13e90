using System.Globalization;
using System.Xml;

namespace CalnoVia.Xml;

/// <summary>
/// Helpers for reading XML documents and elements.
/// </summary>
public static partial class XmlExtensions
{
    /// <summary>
    /// Gets an attribute's value, or the default when the attribute is missing.
    /// </summary>
    public static string GetAttributeValue(this XmlElement element, string name, string defaultValue)
    {
        var attribute = element.GetAttributeNode(name);
        return attribute is null ? defaultValue : attribute.Value;
    }

    /// <summary>
    /// Gets an attribute's value as an integer, or the default when it is missing or not a number.
    /// </summary>
    public static int GetAttributeInteger(this XmlElement element, string name, int defaultValue)
    {
        var attribute = element.GetAttributeNode(name);
        if (attribute is null)
            return defaultValue;
        return int.TryParse(attribute.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
    }

    /// <summary>
    /// Selects the first element that the XPath finds, or null.
    /// </summary>
    public static XmlElement? SelectSingleElement(this XmlNode node, string xpath)
    {
        return node.SelectSingleNode(xpath) as XmlElement;
    }
}
