/*
 * Combines exhibit predicates with AND. Evaluate stops at the first rejection and returns true for
 * an empty list. AddFilter drops predicates with a null Filter, which the null-forgiving call in
 * Evaluate relies on.
 */
namespace GedSite.ExhibitHandlers;

internal static class ExhibitPredicateExtensions
{
    public static bool Evaluate(this List<IExhibitPredicate> filters, ExhibitReference reference)
    {
        for (int i = 0; i < filters.Count; i++)
        {
            if (!filters[i].Filter!(reference))
            {
                return false;
            }
        }
        return true;
    }

    public static void AddFilter(this List<IExhibitPredicate> filters, IExhibitPredicate filter)
    {
        if (filter.Filter is not null)
        {
            filters.Add(filter);
        }
    }
}
