using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using CalnoVia.Utility;

namespace CalnoVia.Properties;

/// <summary>
/// A settings file (".gsfile"): an XML document whose settings are "p" elements holding a key in
/// "k" and a value in "v". A key with a dot ("group.property") names a value; a key without a dot
/// names an item or tree node whose settings are its "p" children. Lists of keys are held as
/// "item" children with a "k" attribute. The file version is kept on the root element.
/// </summary>
public class PropertyFile
{
    private const string kRootName = "gsfile";
    private const string kVersionAttribute = "version";
    private const string kProperty = "p";
    private const string kKey = "k";
    private const string kValue = "v";
    private const string kEnabledKey = "item.enabled";

    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private XmlDocument _document;

    /// <summary>
    /// An empty settings file with no path, of the oldest version.
    /// </summary>
    public PropertyFile()
    {
        _document = new XmlDocument();
        _document.AppendChild(_document.CreateElement(kRootName));
        FilePath = string.Empty;
    }

    /// <summary>
    /// Loads the settings file at the path.
    /// </summary>
    public PropertyFile(string filePath)
    {
        _document = new XmlDocument();
        Load(filePath);
    }

    /// <summary>
    /// The root element; the site-wide settings are its direct children.
    /// </summary>
    public XmlElement DocumentElement => _document.DocumentElement!;

    /// <summary>
    /// The path the file was loaded from or last saved to; empty for a file never saved.
    /// </summary>
    public string FilePath { get; private set; }

    /// <summary>
    /// True when a value has changed since the file was loaded or saved.
    /// </summary>
    public bool Changed { get; set; }

    /// <summary>
    /// The definitions that give a value to a key the file does not hold, when a getter is asked
    /// for the default. Null means missing keys give empty values.
    /// </summary>
    public PropertyDefinitions? Definitions { get; set; }

    /// <summary>
    /// The program version that last wrote the file; a file with no version attribute is of
    /// version 0.0.0.0, older than every program.
    /// </summary>
    public Version Version
    {
        get
        {
            string text = DocumentElement.GetAttribute(kVersionAttribute);
            if (!Version.TryParse(text, out Version? version))
                return new Version(0, 0, 0, 0);
            // Missing parts count as 0 so "5.15" equals "5.15.0.0".
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }
        set => DocumentElement.SetAttribute(kVersionAttribute, value.ToString());
    }

    #region Load and save

    /// <summary>
    /// Replaces the document with the file at the path; the file is then unchanged.
    /// </summary>
    public void Load(string filePath)
    {
        var document = new XmlDocument { PreserveWhitespace = false };
        document.Load(filePath);
        _document = document;
        FilePath = filePath;
        Changed = false;
        log.Info("Loaded settings file '{0}' version {1}", filePath, Version);
    }

    /// <summary>
    /// Writes the document back to the path it came from.
    /// </summary>
    public void Save() => Save(FilePath);

    /// <summary>
    /// Writes the document to the path, which becomes the file's path; the file is then unchanged.
    /// </summary>
    public void Save(string filePath)
    {
        var settings = new XmlWriterSettings
        {
            Indent = true,
            IndentChars = "\t",
            Encoding = new UTF8Encoding(false),
        };
        using (var stream = new StreamWriter(filePath, false, settings.Encoding))
        {
            using (var writer = XmlWriter.Create(stream, settings))
                _document.Save(writer);
            // The file ends with a line end, as text files do.
            stream.Write(settings.NewLineChars);
        }
        FilePath = filePath;
        Changed = false;
        log.Info("Saved settings file '{0}'", filePath);
    }

    /// <summary>
    /// A deep copy: changes to the copy do not reach this file.
    /// </summary>
    public PropertyFile Clone()
    {
        return new PropertyFile
        {
            _document = (XmlDocument)_document.Clone(),
            FilePath = FilePath,
            Changed = Changed,
            Definitions = Definitions,
        };
    }

    #endregion

    #region Getters

    public string GetValueString(string key) => GetValueString(DocumentElement, key, true);

    public string GetValueString(string key, bool useDefault) => GetValueString(DocumentElement, key, useDefault);

    public string GetValueString(XmlElement parent, string key) => GetValueString(parent, key, true);

    /// <summary>
    /// The value of the parent's child setting with the key. When the child is missing, the
    /// definitions' default is given if useDefault is true, else "". Never null.
    /// </summary>
    public string GetValueString(XmlElement parent, string key, bool useDefault)
    {
        XmlElement? element = GetValueElement(parent, key);
        if (element != null)
            return GetElementValue(element);

        if (useDefault && Definitions != null && Definitions.TryGetProperty(key, out PropertyDefinition definition))
            return definition.DefaultValue;

        return string.Empty;
    }

    /// <summary>
    /// The value as it is in the file, with no default.
    /// </summary>
    public string GetPropertyValue(string key) => GetValueString(DocumentElement, key, false);

    public bool GetValueBoolean(string key) => GetValueBoolean(DocumentElement, key, true);

    public bool GetValueBoolean(string key, bool useDefault) => GetValueBoolean(DocumentElement, key, useDefault);

    public bool GetValueBoolean(XmlElement parent, string key) => GetValueBoolean(parent, key, true);

    /// <summary>
    /// True when the value is "1".
    /// </summary>
    public bool GetValueBoolean(XmlElement parent, string key, bool useDefault)
        => ToBoolean(GetValueString(parent, key, useDefault));

    public bool GetValueBoolean(XmlElement parent, string group, string subKey, bool useDefault)
        => GetValueBoolean(parent, PropertyKey.Combine(group, subKey), useDefault);

    public int GetValueInt(string key) => GetValueInt(DocumentElement, key, true);

    public int GetValueInt(string key, bool useDefault) => GetValueInt(DocumentElement, key, useDefault);

    public int GetValueInt(XmlElement parent, string key) => GetValueInt(parent, key, true);

    /// <summary>
    /// The value as a decimal integer; 0 when missing or not a number.
    /// </summary>
    public int GetValueInt(XmlElement parent, string key, bool useDefault)
        => ToInt(GetValueString(parent, key, useDefault));

    public int GetValueInt(XmlElement parent, string group, string subKey)
        => GetValueInt(parent, PropertyKey.Combine(group, subKey), true);

    public XmlElement? GetValueElement(string key) => GetValueElement(DocumentElement, key);

    /// <summary>
    /// The parent's child setting element with the key, or null.
    /// </summary>
    public XmlElement? GetValueElement(XmlElement parent, string key)
    {
        for (XmlNode? node = parent.FirstChild; node != null; node = node.NextSibling)
        {
            if (node is XmlElement element && element.Name == kProperty && element.GetAttribute(kKey) == key)
                return element;
        }
        return null;
    }

    /// <summary>
    /// Reads "groupKey.property"; a value of "inherit" (any case) is replaced, once, by
    /// "defaultGroupKey.property".
    /// </summary>
    public string GetInheritedValue(string property, string groupKey, string defaultGroupKey)
    {
        string value = GetValueString(PropertyKey.Combine(groupKey, property));
        if (string.Equals(value, "inherit", StringComparison.OrdinalIgnoreCase))
            value = GetValueString(PropertyKey.Combine(defaultGroupKey, property));
        return value;
    }

    /// <summary>
    /// Reads "group.padding-top", "-right", "-bottom" and "-left"; a side that is not set takes
    /// the default's.
    /// </summary>
    public CssPadding GetCssPadding(string group, CssPadding defaultPadding)
    {
        int Side(string side, int fallback)
        {
            string value = GetValueString(PropertyKey.Combine(group, "padding-" + side), false);
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : fallback;
        }

        return new CssPadding(
            Side("top", defaultPadding.Top),
            Side("right", defaultPadding.Right),
            Side("bottom", defaultPadding.Bottom),
            Side("left", defaultPadding.Left));
    }

    #endregion

    #region Setters

    public void SetPropertyValue(string key, string value) => SetPropertyValue(DocumentElement, key, value);

    /// <summary>
    /// Sets the value of the parent's child setting with the key, creating it when missing.
    /// A real change marks the file changed.
    /// </summary>
    public void SetPropertyValue(XmlElement parent, string key, string value)
    {
        value ??= string.Empty;
        XmlElement? element = GetValueElement(parent, key);
        if (element == null)
        {
            element = parent.OwnerDocument!.CreateElement(kProperty);
            element.SetAttribute(kKey, key);
            element.SetAttribute(kValue, value);
            parent.AppendChild(element);
            Changed = true;
            return;
        }

        if (element.HasAttribute(kValue) && element.GetAttribute(kValue) == value)
            return;

        element.SetAttribute(kValue, value);
        Changed = true;
    }

    /// <summary>
    /// Enables the element and every item under it whose kind the definitions hold as an item and
    /// that has no item.enabled; a value already set stays. Each path that puts new items into the
    /// file calls this, since the readers take a missing item.enabled as off.
    /// </summary>
    public void EnableItems(XmlElement element)
    {
        var items = element.SelectNodes("descendant-or-self::" + kProperty)!.Cast<XmlElement>().ToList();
        foreach (XmlElement item in items)
        {
            if (Definitions != null && Definitions.IsDefinitionGroupItem(item.GetAttribute(kKey)) && GetValueElement(item, kEnabledKey) == null)
                SetPropertyValue(item, kEnabledKey, "1");
        }
    }

    #endregion

    #region Static helpers

    /// <summary>
    /// The XPath that selects a child setting by key: p[@k='key'].
    /// </summary>
    public static string GetSelectKey(string key) => kProperty + "[@" + kKey + "='" + key + "']";

    public static string GetXmlValue(XmlElement parent, string xpath) => GetXmlValue(parent, xpath, false);

    /// <summary>
    /// The value of the setting the XPath selects under the parent. A missing setting gives ""
    /// when emptyIfMissing is true, else null.
    /// </summary>
    public static string GetXmlValue(XmlElement parent, string xpath, bool emptyIfMissing)
    {
        if (parent.SelectSingleNode(xpath) is XmlElement element)
            return GetElementValue(element);
        return emptyIfMissing ? string.Empty : null!;
    }

    /// <summary>
    /// Parses an XML fragment such as "&lt;items&gt;&lt;p k=.. v=../&gt;&lt;/items&gt;" and appends the
    /// children of its root element to the parent.
    /// </summary>
    public static void AddXmlItemsToParent(XmlElement parent, string xml)
    {
        var fragment = new XmlDocument();
        fragment.LoadXml(xml);
        XmlDocument owner = parent.OwnerDocument!;
        foreach (XmlNode child in fragment.DocumentElement!.ChildNodes)
        {
            if (child is XmlElement)
                parent.AppendChild(owner.ImportNode(child, true));
        }
    }

    /// <summary>
    /// A setting's value: the "v" attribute, or in files of old versions the element's own text.
    /// </summary>
    internal static string GetElementValue(XmlElement element)
    {
        XmlAttribute? attribute = element.GetAttributeNode(kValue);
        if (attribute != null)
            return attribute.Value;

        StringBuilder? text = null;
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child.NodeType is XmlNodeType.Text or XmlNodeType.CDATA)
                (text ??= new StringBuilder()).Append(child.Value);
        }
        return text?.ToString() ?? string.Empty;
    }

    internal static bool ToBoolean(string value) => value == "1";

    internal static int ToInt(string value)
        => int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : 0;

    #endregion
}
