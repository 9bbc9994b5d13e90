using System.Text;
using System.Text.RegularExpressions;
using CalnoVia.Colors;
using CalnoVia.Properties;

namespace GedSite;

/// <summary>
/// Compiles the site's CSS files: each <c>&lt;%$ key %&gt;</c> is replaced by the value of that
/// setting, color settings as CSS colors. A value "@other-key" stands for the value of the other
/// setting. All other text is kept as it is.
/// </summary>
public sealed class GedSiteCss
{
    private static readonly Regex _propertyReference = new(@"<%\$\s*([^%\s]+)\s*%>", RegexOptions.Compiled);

    private readonly PropertiesContext _pc;

    public GedSiteCss(PropertiesContext propertiesContext)
    {
        _pc = propertiesContext;
    }

    /// <summary>The compiled text; name tells which file it came from, for the log.</summary>
    public string Compile(string css, string name)
    {
        if (css.IndexOf("<%", StringComparison.Ordinal) < 0)
        {
            return css;
        }
        return _propertyReference.Replace(css, match => GetValue(match.Groups[1].Value));
    }

    public string GetValue(string key)
    {
        string value = _pc.File.GetValueString(key, true);
        if (value.StartsWith("@", StringComparison.Ordinal))
        {
            key = value.Substring(1);
            value = _pc.File.GetValueString(key, true);
        }
        if (_pc.Definitions.TryGetProperty(key, out PropertyDefinition definition)
            && string.Equals(definition.Class, "color", StringComparison.Ordinal))
        {
            value = CssColor.ColorValue(value);
        }
        return value;
    }
}
