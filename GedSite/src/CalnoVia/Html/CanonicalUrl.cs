using System.Globalization;

namespace CalnoVia.Html;

/// <summary>
/// Makes the canonical link element of a page from the site's base URL, when canonical links are
/// turned on.
/// </summary>
public class CanonicalUrl
{
    private readonly bool _enabled;
    private readonly string _baseUrl;

    public CanonicalUrl(bool enabled, string? baseUrl)
    {
        _baseUrl = (baseUrl ?? string.Empty).Trim().TrimEnd('/');
        _enabled = enabled && _baseUrl.Length > 0;
    }

    /// <summary>
    /// Gets <c>&lt;link rel="canonical" href="base/folder/fileName" /&gt;</c>, or "" when canonical
    /// links are off.
    /// </summary>
    public string GetLink(string? folder, string fileName)
    {
        if (!_enabled)
            return string.Empty;
        var path = (folder ?? string.Empty).Replace('\\', '/').Trim('/');
        var url = _baseUrl + "/" + (path.Length > 0 ? path + "/" : string.Empty) + fileName.Replace('\\', '/').TrimStart('/');
        return "<link rel=\"canonical\" href=\"" + HtmlUtility.EscapeQuotes(url) + "\" />";
    }

    /// <summary>
    /// Gets the canonical link of a page in a numbered folder, e.g. prefix "g" and group 3 give
    /// the folder "g3".
    /// </summary>
    public string GetLink(string folderPrefix, int group, string fileName)
    {
        return GetLink(folderPrefix + group.ToString(CultureInfo.InvariantCulture), fileName);
    }
}
