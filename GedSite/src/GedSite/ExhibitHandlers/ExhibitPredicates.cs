/*
 * Fixed predicates that accept or reject every exhibit reference, whatever it contains.
 */
namespace GedSite.ExhibitHandlers;

internal static class ExhibitPredicates
{
    public static bool AcceptAll(ExhibitReference reference)
    {
        return true;
    }

    public static bool RejectAll(ExhibitReference reference)
    {
        return false;
    }
}
