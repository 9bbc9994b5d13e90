using CalnoVia.Genealogy;
using CalnoVia.Properties;
using System.Xml;

namespace GedSite.ExhibitHandlers;

/// <summary>
/// Keeps out of a gallery the exhibits of people who are not on the site or whose details are
/// limited (living people).
/// </summary>
internal sealed class PersonFilterPredicate : IExhibitPredicate
{
    public PersonFilterPredicate(PropertiesContext context, XmlElement valueElement)
    {
        Filter = IsShown;
    }

    public ExhibitPredicate? Filter { get; }

    private static bool IsShown(ExhibitReference reference)
    {
        return reference.Referrer is not Person person
            || person.Included == PersonIncluded.Included && person.Limited == PersonLimited.Normal;
    }
}
