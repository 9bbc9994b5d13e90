using System.Globalization;
using System.Reflection;
using System.Text;
using CalnoVia.Colors;
using CalnoVia.Utility;

namespace CalnoVia.Properties;

/// <summary>
/// Writes the CSS rule of a definitions group of class "css" (a "styles-*" group): the selector is
/// the group's ".selector" setting, each other setting of the group whose name is a CSS property
/// becomes a declaration, and ".other" is added as written. A background image is copied into the
/// output styles folder.
/// </summary>
public class GroupEmitCss
{
    private const string kSelector = "selector";
    private const string kOther = "other";

    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    /// <summary>
    /// CSS lengths given as bare numbers are pixels.
    /// </summary>
    private static readonly HashSet<string> _pixelProperties = new(StringComparer.Ordinal)
    {
        "font-size", "border-width", "width", "height", "line-height", "text-indent",
        "margin-top", "margin-right", "margin-bottom", "margin-left",
        "padding-top", "padding-right", "padding-bottom", "padding-left",
    };

    private readonly string _outputStylesFolder;

    public GroupEmitCss(string outputStylesFolder) => _outputStylesFolder = outputStylesFolder;

    public void Emit(StringBuilder sb, PropertyDefinitionGroup group, PropertiesContext pc)
    {
        string selector = pc.File.GetValueString(PropertyKey.Combine(group.Key, kSelector));
        if (selector.Length == 0)
            return;

        var declarations = new StringBuilder();
        foreach (var member in group.Members)
        {
            if (member is PropertyDefinitionGroup)
                continue;
            string name = member.Key.Substring(member.Key.IndexOf('.') + 1);
            if (name == kSelector || name == kOther)
                continue;

            string value = pc.File.GetValueString(member.Key);
            if (value.Length == 0)
                continue;

            if (member.Class == "color")
                value = CssColor.ColorValue(value);
            else if (name == "background-image")
                value = CopyImage(pc, value);
            else if (_pixelProperties.Contains(name) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _))
                value += "px";

            if (value.Length > 0)
                declarations.Append('\t').Append(name).Append(": ").Append(value).AppendLine(";");
        }

        string other = pc.File.GetValueString(PropertyKey.Combine(group.Key, kOther));
        if (other.Length > 0)
            declarations.Append('\t').AppendLine(other);

        if (declarations.Length == 0)
            return;

        sb.Append(selector).AppendLine(" {");
        sb.Append(declarations);
        sb.AppendLine("}");
    }

    /// <summary>
    /// Copies the image (a path, or one relative to the input folder) beside the style sheet and
    /// gives its url(); "" when the file is missing.
    /// </summary>
    private string CopyImage(PropertiesContext pc, string value)
    {
        string path = FolderSet.NormalizeSeparators(value);
        if (!Path.IsPathRooted(path))
            path = Path.Combine(pc.Paths.InputFolder(), path);
        if (!File.Exists(path))
        {
            log.Warn("Background image '{0}' not found", value);
            return string.Empty;
        }

        string fileName = Path.GetFileName(path);
        Directory.CreateDirectory(_outputStylesFolder);
        File.Copy(path, Path.Combine(_outputStylesFolder, fileName), true);
        return "url('" + fileName + "')";
    }
}
