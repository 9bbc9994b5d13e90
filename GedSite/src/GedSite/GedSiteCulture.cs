using System.Globalization;

namespace GedSite;

/// <summary>The culture of a site or sort language code such as "en-us" or "nl-be".</summary>
internal static class GedSiteCulture
{
    /// <summary>An empty or unknown code gives the invariant culture.</summary>
    public static CultureInfo GetCulture(string languageCode)
    {
        if (string.IsNullOrWhiteSpace(languageCode))
        {
            return CultureInfo.InvariantCulture;
        }
        try
        {
            return CultureInfo.GetCultureInfo(languageCode.Trim());
        }
        catch (CultureNotFoundException)
        {
            return CultureInfo.InvariantCulture;
        }
    }
}
