using System.Reflection;
using System.Xml;
using CalnoVia.Utility;

namespace CalnoVia.Properties;

/// <summary>
/// The property definitions file: &lt;definitions&gt; holding &lt;group&gt; elements, which hold
/// &lt;property&gt;, &lt;enum&gt; (with &lt;value k name/&gt; children), &lt;button&gt; and nested
/// &lt;group&gt; elements. Every element has its key in "k"; the other attributes are the
/// definition's (class, name, default, handler class names …). A key defined twice keeps its first
/// definition; the later element only adds it to its group. An element with only a key refers to
/// the definition of that key, wherever in the file it is.
/// </summary>
public class PropertyDefinitions
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private readonly Dictionary<string, PropertyDefinition> _definitions = new(StringComparer.Ordinal);
    private readonly Dictionary<string, PropertyDefinitionGroup> _groups = new(StringComparer.Ordinal);

    public PropertyDefinitions()
    {
    }

    /// <summary>
    /// Reads the definitions file at the path.
    /// </summary>
    public PropertyDefinitions(string filePath)
    {
        var document = new XmlDocument();
        document.Load(filePath);
        Load(document.DocumentElement!);
        log.Info("Loaded {0} property definitions in {1} groups from '{2}'", _definitions.Count, _groups.Count, filePath);
    }

    /// <summary>
    /// Every group by key.
    /// </summary>
    public IDictionary<string, PropertyDefinitionGroup> Groups => _groups;

    /// <summary>
    /// The definition of the key, or null.
    /// </summary>
    public PropertyDefinition? this[string key] => _definitions.TryGetValue(key, out var definition) ? definition : null;

    public bool TryGetProperty(string key, out PropertyDefinition definition)
        => _definitions.TryGetValue(key, out definition!);

    /// <summary>
    /// The definition of the key; a missing one throws.
    /// </summary>
    public PropertyDefinition GetProperty(string key)
    {
        if (_definitions.TryGetValue(key, out var definition))
            return definition;
        throw new KeyNotFoundException("No property definition for '" + key + "'");
    }

    /// <summary>
    /// The group of the key; a missing one throws.
    /// </summary>
    public PropertyDefinitionGroup GetGroup(string key)
    {
        if (_groups.TryGetValue(key, out var group))
            return group;
        throw new KeyNotFoundException("No property group definition for '" + key + "'");
    }

    /// <summary>
    /// True when the kind (an element's "k") is defined as an item group.
    /// </summary>
    public bool IsDefinitionGroupItem(string kind)
        => _groups.TryGetValue(kind, out var group) && group.IsItem;

    /// <summary>
    /// Adds the definitions under the element.
    /// </summary>
    public void Load(XmlElement root) => LoadChildren(root, null);

    private void LoadChildren(XmlElement parent, PropertyDefinitionGroup? group)
    {
        foreach (XmlNode node in parent.ChildNodes)
        {
            if (node is not XmlElement element)
                continue;

            string key = element.GetAttribute("k");
            if (_definitions.TryGetValue(key, out var existing) && element.Name != "group")
            {
                group?.Add(existing);
                continue;
            }

            // A bare reference met before its key's definition takes the definition from further
            // on in the file, so a group may list a setting defined below it.
            if (element.Name != "group" && !_definitions.ContainsKey(key) && element.Attributes.Count == 1
                && element.OwnerDocument!.SelectSingleNode("//*[self::property or self::enum or self::button][@k='" + key + "'][@name]") is XmlElement full)
                element = full;

            PropertyDefinition definition;
            switch (element.Name)
            {
                case "group":
                    if (!_groups.TryGetValue(key, out var subGroup))
                    {
                        subGroup = new PropertyDefinitionGroup(element);
                        _groups[key] = subGroup;
                        _definitions[key] = subGroup;
                    }
                    LoadChildren(element, subGroup);
                    definition = subGroup;
                    break;
                case "enum":
                    definition = new PropertyDefinitionEnum(element);
                    break;
                case "button":
                    definition = new PropertyDefinitionButton(element);
                    break;
                case "property":
                    definition = new PropertyDefinition(element);
                    break;
                default:
                    continue;
            }

            if (!_definitions.ContainsKey(key))
                _definitions[key] = definition;
            group?.Add(definition);
        }
    }
}
