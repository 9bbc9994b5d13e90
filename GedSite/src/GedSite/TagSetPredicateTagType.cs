using CalnoVia.Genealogy;
using CalnoVia.Properties;

namespace GedSite;

/// <summary>
/// The site-wide tag filter: names marked as excluded are never used. With namesOnly (the name
/// index) only names pass.
/// </summary>
internal sealed class TagSetPredicateTagType : ITagSetPredicate
{
    private readonly bool _namesOnly;

    public TagSetPredicateTagType(PropertiesContext propertiesContext, bool namesOnly = false)
    {
        _namesOnly = namesOnly;
    }

    public bool Filter(Participant participant, TagSetTag tag)
    {
        if (tag.Tag is TagName name)
        {
            return !name.Excluded;
        }
        return !_namesOnly;
    }
}
