using System.Security;
using System.Text;
using System.Xml;

namespace CalnoVia.Properties;

/// <summary>
/// Writers of setting elements, into a document or as XML text.
/// </summary>
public static class PropertyExtensions
{
    /// <summary>
    /// Appends the built setting element to the parent.
    /// </summary>
    public static XmlElement AppendChild(this XmlElement parent, PropertyElement child)
    {
        parent.AppendChild(child.Element);
        return child.Element;
    }

    /// <summary>
    /// Writes &lt;p k="key"&gt;; with open true the node is marked o="1", shown expanded in the
    /// settings tree.
    /// </summary>
    public static StringBuilder AppendPropertyTagOpen(this StringBuilder sb, string key, bool open = false)
    {
        sb.Append("<p k=\"").Append(SecurityElement.Escape(key)).Append('"');
        if (open)
            sb.Append(" o=\"1\"");
        return sb.Append('>');
    }

    /// <summary>
    /// Writes &lt;p k="key" v="value"/&gt;.
    /// </summary>
    public static StringBuilder AppendPropertyTag(this StringBuilder sb, string key, string value = "")
    {
        return sb.Append("<p k=\"").Append(SecurityElement.Escape(key))
            .Append("\" v=\"").Append(SecurityElement.Escape(value ?? string.Empty)).Append("\"/>");
    }

    /// <summary>
    /// Writes &lt;/p&gt;.
    /// </summary>
    public static StringBuilder AppendPropertyTagClose(this StringBuilder sb) => sb.Append("</p>");
}
