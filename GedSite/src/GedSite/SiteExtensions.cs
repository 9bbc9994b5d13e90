using System.Text;
using CalnoVia.Genealogy;

namespace GedSite;

/// <summary>Small helpers the site's page makers call as extensions.</summary>
internal static class SiteExtensions
{
    /// <summary>True only for a value that is set and true.</summary>
    public static bool IsTrue(this bool? value) => value == true;

    /// <summary>Appends the name in its standard form.</summary>
    public static void Format(this TagName name, StringBuilder sb) => sb.Append(name.Format());
}
