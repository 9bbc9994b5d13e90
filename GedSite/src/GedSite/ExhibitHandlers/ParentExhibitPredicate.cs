/*
 * Builds an all-or-nothing filter from the gallery boolean setting named by the parent argument.
 * True accepts every exhibit; false, which is also the default passed in, rejects every one.
 */
using CalnoVia.Properties;
using System.Xml;

namespace GedSite.ExhibitHandlers;

internal sealed class ParentExhibitPredicate : IExhibitPredicate
{
    public ParentExhibitPredicate(PropertiesContext context, XmlElement valueElement, string parent)
    {
        if (context.File.GetValueBoolean(valueElement, "item-gallery-exhibits", parent, false))
        {
            Filter = ExhibitPredicates.AcceptAll;
        }
        else
        {
            Filter = ExhibitPredicates.RejectAll;
        }
    }

    public ExhibitPredicate? Filter { get; }
}
