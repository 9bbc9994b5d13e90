using System.Text;
using System.Xml;
using CalnoVia.Properties;

namespace GedSite;

/// <summary>
/// A named folder of site styling (a theme or a menu): a property file whose values become the
/// site's settings of that kind, a CSS file compiled into gs-site.css, a script, and graphics
/// copied to the output's styles folder.
/// </summary>
internal abstract class CssPropertySet
{
    protected readonly PropertiesContext _pc;
    protected readonly string setType;
    protected string propertiesFileName = string.Empty;
    protected string propertiesProperty = string.Empty;
    protected string propertiesFolder = string.Empty;

    protected CssPropertySet(PropertiesContext context, string setType)
    {
        _pc = context;
        this.setType = setType;
    }

    protected abstract string GetPropertiesFolder();

    protected abstract string GetCssFilePath();

    protected abstract string GetScriptPath();

    protected abstract List<string> GetGraphicFolders();

    /// <summary>
    /// Finds the set's folder and puts the values of its property file into the settings. With
    /// overwrite false a value the settings file already holds is kept; an empty one is not set.
    /// </summary>
    public void Load(bool overwrite)
    {
        propertiesFolder = GetPropertiesFolder();
        if (string.IsNullOrEmpty(propertiesFolder))
        {
            throw new DirectoryNotFoundException(setType + " folder not found: " + _pc.File.GetValueString(propertiesProperty, false));
        }

        string path = Path.Combine(propertiesFolder, propertiesFileName);
        if (!File.Exists(path))
        {
            return;
        }

        var document = new XmlDocument();
        document.Load(path);
        foreach (XmlNode node in document.DocumentElement!.ChildNodes)
        {
            if (node is XmlElement element && element.Name == "p" && element.HasAttribute("v"))
            {
                string key = element.GetAttribute("k");
                if (overwrite || _pc.File.GetValueString(key, false).Length == 0)
                {
                    _pc.File.SetPropertyValue(key, element.GetAttribute("v"));
                }
            }
        }
    }

    /// <summary>
    /// Copies the graphics of the set's folders to the output's styles folder; later folders
    /// replace files of the same name from earlier ones.
    /// </summary>
    public void CopyFiles()
    {
        string stylesFolder = _pc.Paths.OutputFolder(GedSitePaths.StylesFolderName);
        Directory.CreateDirectory(stylesFolder);
        var skip = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            propertiesFileName, Path.GetFileName(GetCssFilePath()), Path.GetFileName(GetScriptPath()),
        };
        foreach (string folder in GetGraphicFolders())
        {
            if (!Directory.Exists(folder))
            {
                continue;
            }
            foreach (string file in Directory.EnumerateFiles(folder))
            {
                if (!skip.Contains(Path.GetFileName(file)))
                {
                    File.Copy(file, Path.Combine(stylesFolder, Path.GetFileName(file)), true);
                }
            }
        }
    }

    /// <summary>Appends the set's CSS file, compiled, when the set has one.</summary>
    public void MakeCss(StringBuilder sb, GedSiteCss gedSiteCss)
    {
        string path = GetCssFilePath();
        if (!File.Exists(path))
        {
            return;
        }
        sb.AppendLine("/* " + setType + ": " + Path.GetFileName(propertiesFolder) + " */");
        sb.AppendLine(gedSiteCss.Compile(File.ReadAllText(path), path));
    }
}

/// <summary>Settings of a set type (a theme) that a set's property file fixes.</summary>
internal sealed class Theme
{
    private readonly string _setType;

    public Theme(string setType)
    {
        _setType = setType;
    }

    /// <summary>
    /// Removes from the settings every value whose key starts with the prefix and that the set's
    /// property file does not hold, so those settings fall back to their defaults.
    /// </summary>
    public void ResetNonThemeProperties(PropertiesContext pc, string themePath, string keyPrefix)
    {
        var themeKeys = new HashSet<string>(StringComparer.Ordinal);
        if (File.Exists(themePath))
        {
            var document = new XmlDocument();
            document.Load(themePath);
            foreach (XmlElement element in document.DocumentElement!.SelectNodes("//p[@k]")!)
            {
                themeKeys.Add(element.GetAttribute("k"));
            }
        }

        var remove = new List<XmlElement>();
        foreach (XmlElement element in pc.File.DocumentElement.SelectNodes("p[@k]")!)
        {
            string key = element.GetAttribute("k");
            if (key.StartsWith(keyPrefix, StringComparison.Ordinal) && !themeKeys.Contains(key))
            {
                remove.Add(element);
            }
        }
        foreach (XmlElement element in remove)
        {
            element.ParentNode!.RemoveChild(element);
        }
        if (remove.Count > 0)
        {
            pc.File.Changed = true;
        }
    }
}
