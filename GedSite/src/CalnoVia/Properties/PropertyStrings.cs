using System.Reflection;
using System.Xml;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace CalnoVia.Properties;

/// <summary>
/// Applies the strings catalog of a site language ("Properties/strings-&lt;language&gt;.xml", a root
/// "p" holding &lt;p k="strings-…" v="…"/&gt; settings) to a context, after the converter has
/// brought an old catalog up to date.
/// </summary>
public class PropertyStrings
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    /// <summary>
    /// Rewrites old keys in the catalog document before it is read; none when null.
    /// </summary>
    public IXmlConverter? Converter { get; set; }

    /// <summary>
    /// Reads the catalog of the language (en-us when it has none) into the context. With no
    /// catalog at all the context has an empty one, so lookups give the keys.
    /// </summary>
    public void ApplyStrings(PropertiesContext pc, string language)
    {
        var document = new XmlDocument();
        string path = pc.GetCatalogPath("strings", language);
        if (path.Length > 0)
        {
            document.Load(path);
            Converter?.Convert(document);
            log.Info("Strings catalog '{0}' for language '{1}'", path, language);
        }
        else
        {
            document.LoadXml("<p k=\"strings\"/>");
            log.Warn("No strings catalog for language '{0}'", language);
        }

        pc.SetStrings(new StringsCatalog(document), language);
    }
}
