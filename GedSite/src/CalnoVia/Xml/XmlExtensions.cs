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
    /// Gets an attribute's value as a boolean: "1" or "true" is true, "0" or "false" is false
    /// (ignoring case and surrounding space); a missing or unreadable value gives the default.
    /// </summary>
    public static bool GetAttributeBoolean(this XmlElement element, string name, bool defaultValue)
    {
        var attribute = element.GetAttributeNode(name);
        if (attribute is null)
            return defaultValue;
        return ParseBoolean(attribute.Value, defaultValue);
    }

    /// <summary>
    /// Gets the attribute's value when the attribute is there, else the element's own text (the
    /// older form kept the value as text), else the default.
    /// </summary>
    public static string GetAttributeOrElementText(this XmlElement element, string name, string defaultValue)
    {
        var attribute = element.GetAttributeNode(name);
        if (attribute is not null)
            return attribute.Value;
        string text = element.InnerText;
        return string.IsNullOrEmpty(text) ? defaultValue : text;
    }

    /// <summary>
    /// Removes the element's own text nodes (not those of its child elements).
    /// </summary>
    public static void RemoveTextNode(this XmlElement element)
    {
        for (var node = element.FirstChild; node is not null;)
        {
            var next = node.NextSibling;
            if (node.NodeType is XmlNodeType.Text or XmlNodeType.CDATA or XmlNodeType.Whitespace or XmlNodeType.SignificantWhitespace)
                element.RemoveChild(node);
            node = next;
        }
    }

    /// <summary>
    /// Selects the first element that the XPath finds, or null.
    /// </summary>
    public static XmlElement? SelectSingleElement(this XmlNode node, string xpath)
    {
        return node.SelectSingleNode(xpath) as XmlElement;
    }

    /// <summary>
    /// Selects the first element that the XPath finds, or null.
    /// </summary>
    public static XmlElement? GetChild(this XmlElement element, string xpath)
    {
        return element.SelectSingleNode(xpath) as XmlElement;
    }

    /// <summary>
    /// The text of the node that the XPath finds, or "" when there is none.
    /// </summary>
    public static string GetChildValue(this XmlElement element, string xpath)
    {
        return GetChildValue(element, xpath, string.Empty);
    }

    /// <summary>
    /// The text of the node that the XPath finds, or the default when there is none.
    /// </summary>
    public static string GetChildValue(this XmlElement element, string xpath, string defaultValue)
    {
        var node = element.SelectSingleNode(xpath);
        return node is null ? defaultValue : node.InnerText;
    }

    /// <summary>
    /// The text of the node that the XPath finds as an integer, or the default when there is no
    /// such node or its text is not a number.
    /// </summary>
    public static int GetChildValueInt(this XmlElement element, string xpath, int defaultValue)
    {
        var node = element.SelectSingleNode(xpath);
        if (node is null)
            return defaultValue;
        return int.TryParse(node.InnerText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
    }

    /// <summary>
    /// The nodes that the XPath finds; an empty list when there are none.
    /// </summary>
    public static XmlNodeList GetNodeList(this XmlElement element, string xpath)
    {
        return element.SelectNodes(xpath)!;
    }

    private static bool ParseBoolean(string text, bool defaultValue)
    {
        string value = text.Trim();
        if (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase))
            return true;
        if (value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase))
            return false;
        return defaultValue;
    }
}
