using System.Xml;

namespace CalnoVia.Properties;

/// <summary>
/// A catalog of texts by key, read from a document whose root "p" holds &lt;p k="key" v="text"/&gt;
/// children (the "ui" names catalog and the "strings" catalogs).
/// </summary>
public sealed class StringsCatalog
{
    private readonly Dictionary<string, string> _values = new(StringComparer.Ordinal);

    public StringsCatalog()
    {
    }

    public StringsCatalog(XmlDocument document) => Add(document);

    public static StringsCatalog Load(string filePath)
    {
        var document = new XmlDocument();
        document.Load(filePath);
        return new StringsCatalog(document);
    }

    public int Count => _values.Count;

    /// <summary>
    /// Adds or replaces the document's entries.
    /// </summary>
    public void Add(XmlDocument document)
    {
        foreach (XmlNode node in document.DocumentElement!.ChildNodes)
        {
            if (node is XmlElement element && element.Name == "p" && element.HasAttribute("k"))
                _values[element.GetAttribute("k")] = PropertyFile.GetElementValue(element);
        }
    }

    public bool TryGetValue(string key, out string value) => _values.TryGetValue(key, out value!);
}
