using System.Collections.Specialized;
using System.Xml;

namespace CalnoVia.Properties;

/// <summary>
/// The definition of one setting, read from an element of the property definitions file:
/// its key, class ("text", "boolean", "int", "color", "enum", "string", "css" …), display name,
/// default value and any other attributes.
/// </summary>
public class PropertyDefinition
{
    internal PropertyDefinition(XmlElement element)
    {
        Attributes = new NameValueCollection(StringComparer.Ordinal);
        foreach (XmlAttribute attribute in element.Attributes)
            Attributes[attribute.Name] = attribute.Value;
        Key = element.GetAttribute("k");
    }

    public string Key { get; }

    /// <summary>
    /// The kind of value; "string" values come from the strings catalog.
    /// </summary>
    public string Class => Attributes["class"] ?? string.Empty;

    /// <summary>
    /// The display name; the key when the definition gives none.
    /// </summary>
    public string Name => Attributes["name"] ?? Key;

    /// <summary>
    /// The value a setting missing from the file takes.
    /// </summary>
    public string DefaultValue => Attributes["default"] ?? string.Empty;

    /// <summary>
    /// The class name of the validator (IPropertyValidator) of a value, or null.
    /// </summary>
    public string? ValidatorClassName => Attributes["validator"];

    /// <summary>
    /// The class name of the file-name handler (IPropertyFilenameHandler) of a file value, or null.
    /// </summary>
    public string? FilenameHandlerClassName => Attributes["filename-handler"];

    /// <summary>
    /// Every attribute of the definition element by name; a missing one gives null.
    /// </summary>
    public NameValueCollection Attributes { get; }

    public override string ToString() => Key;
}

/// <summary>
/// A group of settings shown together, or the kind of an item node (item="1").
/// </summary>
public class PropertyDefinitionGroup : PropertyDefinition
{
    private readonly List<PropertyDefinition> _members = new();

    internal PropertyDefinitionGroup(XmlElement element) : base(element)
    {
    }

    /// <summary>
    /// True for a group that is the kind of a user item or entry node.
    /// </summary>
    public bool IsItem => Attributes["item"] == "1";

    /// <summary>
    /// The class name of the dialog handler (IGroupDialogHandler) of the group, or null.
    /// </summary>
    public string? DialogHandlerClassName => Attributes["dialog-handler"];

    /// <summary>
    /// The settings and sub-groups of the group, in file order.
    /// </summary>
    public IReadOnlyList<PropertyDefinition> Members => _members;

    public bool HasProperty(string key) => _members.Exists(m => m.Key == key);

    internal void Add(PropertyDefinition member) => _members.Add(member);
}

/// <summary>
/// A setting whose value is one of a list of keys, each with a display name.
/// </summary>
public class PropertyDefinitionEnum : PropertyDefinition
{
    private readonly List<KeyValuePair<string, string>> _values = new();

    internal PropertyDefinitionEnum(XmlElement element) : base(element)
    {
        foreach (XmlNode node in element.ChildNodes)
        {
            if (node is XmlElement value && value.Name == "value")
            {
                string key = value.GetAttribute("k");
                _values.Add(new KeyValuePair<string, string>(key, value.HasAttribute("name") ? value.GetAttribute("name") : key));
            }
        }
    }

    /// <summary>
    /// The enum's values as key and display name, in file order.
    /// </summary>
    public IReadOnlyList<KeyValuePair<string, string>> Values => _values;

    /// <summary>
    /// The display name of the value; the key itself when the enum has no such value.
    /// </summary>
    public string GetEnumNameByKey(string enumKey)
    {
        foreach (var pair in _values)
        {
            if (pair.Key == enumKey)
                return pair.Value;
        }
        return enumKey;
    }
}

/// <summary>
/// A button in the settings editor; its handler (IPropertyButtonHandler) is created by class name
/// and reads its own settings from Attributes (a missing attribute gives null).
/// </summary>
public class PropertyDefinitionButton : PropertyDefinition
{
    internal PropertyDefinitionButton(XmlElement element) : base(element)
    {
    }

    /// <summary>
    /// The class name of the button handler.
    /// </summary>
    public string? HandlerClassName => Attributes["handler"];
}
