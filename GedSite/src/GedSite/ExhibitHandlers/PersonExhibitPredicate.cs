/*
 * Builds a gallery filter for exhibits attached to people from two settings: the parent-person
 * switch and a primary-status choice. With the switch off, every exhibit is rejected. With it on,
 * Primary keeps only exhibits whose IsPrimary is true, NonPrimary keeps the rest, and any other
 * status accepts all.
 */
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Utility;
using System.Xml;

namespace GedSite.ExhibitHandlers;

internal sealed class PersonExhibitPredicate : IExhibitPredicate
{
    public PersonExhibitPredicate(PropertiesContext context, XmlElement valueElement)
    {
        bool parentPerson = context.File.GetValueBoolean(valueElement, "item-gallery-exhibits.parent-person", false);
        PrimaryStatusFilter personPrimary = context.File.GetValueString(valueElement, "item-gallery-exhibits.person-primary").GetPrimaryStatusFilter();
        if (parentPerson && personPrimary == PrimaryStatusFilter.Primary)
        {
            Filter = IncludePersonExhibitPrimary;
        }
        else if (parentPerson && personPrimary == PrimaryStatusFilter.NonPrimary)
        {
            Filter = IncludePersonExhibitNonPrimary;
        }
        else if (parentPerson)
        {
            Filter = ExhibitPredicates.AcceptAll;
        }
        else
        {
            Filter = ExhibitPredicates.RejectAll;
        }
    }

    public ExhibitPredicate? Filter { get; }

    private bool IncludePersonExhibitPrimary(ExhibitReference reference)
    {
        return reference.Exhibit.IsPrimary.IsTrue();
    }

    private bool IncludePersonExhibitNonPrimary(ExhibitReference reference)
    {
        // This is the exact complement of the primary test, so each exhibit passes exactly one of
        // the two.
        return !reference.Exhibit.IsPrimary.IsTrue();
    }
}
