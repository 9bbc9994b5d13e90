using System.Windows.Forms;
using System.Xml;
using CalnoVia.Utility;

namespace CalnoVia.Properties;

/// <summary>
/// What editing or building a site works with: the settings file, the property definitions, the
/// project paths, the runtime folders, the localized names and strings, and the current element.
/// A shallow copy shares all of these but has its own current element and definition group keys.
/// </summary>
public class PropertiesContext
{
    /// <summary>
    /// State shared by a context and its shallow copies.
    /// </summary>
    private sealed class SharedState
    {
        public StringsCatalog Names = new();
        public StringsCatalog? Strings;
        public string StringsLanguage = string.Empty;
        public readonly Dictionary<string, List<IPropertySourceListItem>> DataLists = new(StringComparer.Ordinal);
        public string ItemEditorWindowPlacement = string.Empty;
        public int EditorWindowSplitterDistance = 125;
    }

    private SharedState _shared = new();
    private XmlElement? _parentElement;

    /// <summary>
    /// The names and strings catalogs are read from the "Properties" folder of the folder set.
    /// </summary>
    public const string kCatalogFolder = "Properties";

    public PropertiesContext(PropertyFile file, PropertyDefinitions definitions, IRelativePaths paths, FolderSet folderSet)
    {
        File = file;
        Definitions = definitions;
        Paths = paths;
        FolderSet = folderSet;
        file.Definitions ??= definitions;
    }

    /// <summary>
    /// The settings file.
    /// </summary>
    public PropertyFile File { get; set; }

    public PropertyDefinitions Definitions { get; }

    public IRelativePaths Paths { get; }

    /// <summary>
    /// The runtime folders searched for templates, themes, menus, layouts, scripts and catalogs.
    /// </summary>
    public FolderSet FolderSet { get; }

    /// <summary>
    /// The element settings are read from and written to: an edited item, or the file's root
    /// when none was set.
    /// </summary>
    public XmlElement ParentElement
    {
        get => _parentElement ?? File.DocumentElement;
        set => _parentElement = value;
    }

    /// <summary>
    /// The definitions group the settings editor shows.
    /// </summary>
    public string DefinitionsGroupKey { get; set; } = string.Empty;

    public string FormGroupKey { get; set; } = string.Empty;

    public int DepthInTreeItem { get; set; }

    /// <summary>
    /// The settings editor control showing this context, if any.
    /// </summary>
    public UserControl? PropertiesControl { get; set; }

    /// <summary>
    /// The item editor window's placement, kept between openings.
    /// </summary>
    public string ItemEditorWindowPlacement
    {
        get => _shared.ItemEditorWindowPlacement;
        set => _shared.ItemEditorWindowPlacement = value ?? string.Empty;
    }

    public int EditorWindowSplitterDistance
    {
        get => _shared.EditorWindowSplitterDistance;
        set => _shared.EditorWindowSplitterDistance = value;
    }

    /// <summary>
    /// The catalog of display names ("ui.*" texts).
    /// </summary>
    public StringsCatalog Names
    {
        get => _shared.Names;
        set => _shared.Names = value;
    }

    /// <summary>
    /// The strings catalog of the site language, once applied.
    /// </summary>
    public StringsCatalog? Strings => _shared.Strings;

    /// <summary>
    /// The language of the applied strings catalog.
    /// </summary>
    public string StringsLanguage => _shared.StringsLanguage;

    /// <summary>
    /// A copy sharing the file, definitions, paths, catalogs and data lists, whose parent element
    /// and group keys can be redirected without disturbing this context.
    /// </summary>
    public PropertiesContext ShallowCopy() => (PropertiesContext)MemberwiseClone();

    /// <summary>
    /// The display name or UI text of the key; the key itself when none is known.
    /// </summary>
    public string GetName(string key)
    {
        if (_shared.Names.TryGetValue(key, out string name))
            return name;
        if (Definitions.TryGetProperty(key, out PropertyDefinition definition) && definition.Attributes["name"] != null)
            return definition.Name;
        return key;
    }

    /// <summary>
    /// The text of the key in the site language's strings catalog; the key's name when the
    /// catalog has no such key.
    /// </summary>
    public string GetStringsValue(string key)
    {
        // Strings read before a build applied them (by the editor) come from the site language.
        if (_shared.Strings == null && FolderSet != null)
            new PropertyStrings().ApplyStrings(this, File.GetValueString("language.site-language"));
        if (_shared.Strings != null && _shared.Strings.TryGetValue(key, out string value))
            return value;
        return GetName(key);
    }

    /// <summary>
    /// One variant of a text whose variants are separated by "||" (0 = singular, 1 = plural …);
    /// an index past the last variant gives the last.
    /// </summary>
    public string GetStringsValue(string key, int index)
    {
        string value = GetStringsValue(key);
        string[] variants = value.Split(new[] { "||" }, StringSplitOptions.None);
        if (index < 0)
            index = 0;
        return variants[Math.Min(index, variants.Length - 1)];
    }

    public string GetStringsValue(string group, string subKey) => GetStringsValue(PropertyKey.Combine(group, subKey));

    public string GetStringsValue(string group, string subKey, int index) => GetStringsValue(PropertyKey.Combine(group, subKey), index);

    /// <summary>
    /// Reads the names catalog ("Properties/ui-&lt;language&gt;.xml") of the user interface language;
    /// en-us when the language has none.
    /// </summary>
    public void LoadNames(string language)
    {
        string path = GetCatalogPath("ui", language);
        if (path.Length > 0)
            Names = StringsCatalog.Load(path);
    }

    /// <summary>
    /// The path of a catalog ("&lt;prefix&gt;-&lt;language&gt;.xml") in the folder set, falling back to
    /// en-us; "" when there is none.
    /// </summary>
    public string GetCatalogPath(string prefix, string language)
    {
        if (string.IsNullOrEmpty(language))
            language = "en-us";
        string path = FolderSet.GetFilePath(Path.Combine(kCatalogFolder, prefix + "-" + language.ToLowerInvariant() + ".xml"));
        if (path.Length == 0)
            path = FolderSet.GetFilePath(Path.Combine(kCatalogFolder, prefix + "-en-us.xml"));
        return path;
    }

    /// <summary>
    /// Uses the catalog as the strings of the language.
    /// </summary>
    public void SetStrings(StringsCatalog strings, string language)
    {
        _shared.Strings = strings;
        _shared.StringsLanguage = language ?? string.Empty;
    }

    /// <summary>
    /// Registers a named list of choices (e.g. "attributes") that list settings can offer.
    /// </summary>
    public void AddDataList(string name, List<IPropertySourceListItem> items) => _shared.DataLists[name] = items;

    /// <summary>
    /// The choices of the named data list; none when no list of that name is registered.
    /// </summary>
    public List<IPropertySourceListItem> GetDataList(string name) => _shared.DataLists.TryGetValue(name, out var items) ? items : [];
}
