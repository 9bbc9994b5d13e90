using System.Xml;

namespace CalnoVia.Properties;

/// <summary>
/// Builds a setting element &lt;p k="key" v="value"/&gt;, or a node &lt;p k="key"&gt; holding child
/// settings, in a document.
/// </summary>
public class PropertyElement
{
    public PropertyElement(XmlDocument owner, string key, string value)
    {
        Element = owner.CreateElement("p");
        Element.SetAttribute("k", key);
        Element.SetAttribute("v", value ?? string.Empty);
    }

    /// <summary>
    /// A setting of a whole number, written as invariant digits.
    /// </summary>
    public PropertyElement(XmlDocument owner, string key, int value)
        : this(owner, key, value.ToString(System.Globalization.CultureInfo.InvariantCulture))
    {
    }

    public PropertyElement(XmlDocument owner, string key, params PropertyElement[] children)
    {
        Element = owner.CreateElement("p");
        Element.SetAttribute("k", key);
        foreach (var child in children)
            Element.AppendChild(child.Element);
    }

    public XmlElement Element { get; }

    public static implicit operator XmlElement(PropertyElement propertyElement) => propertyElement.Element;
}

/// <summary>
/// Builds a list entry &lt;item k="key"/&gt;.
/// </summary>
public class ItemElement
{
    public ItemElement(XmlDocument owner, string key)
    {
        Element = owner.CreateElement("item");
        Element.SetAttribute("k", key);
    }

    public XmlElement Element { get; }

    public static implicit operator XmlElement(ItemElement itemElement) => itemElement.Element;
}
