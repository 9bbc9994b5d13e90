using CalnoVia.Genealogy;

namespace GedSite;

/// <summary>
/// Link state for one subject. When the site links only the first reference to a person
/// ("names.name-links" = "first-reference"), the subject's name is linked only while
/// SubjectShouldBeLinked is set.
/// </summary>
public sealed class OptionalNameLink
{
    public OptionalNameLink(bool onlyFirstNameIsLink)
    {
        OnlyFirstNameIsLink = onlyFirstNameIsLink;
        SubjectShouldBeLinked = !onlyFirstNameIsLink;
    }

    public bool OnlyFirstNameIsLink { get; }

    public Person? Subject { get; set; }

    public bool SubjectShouldBeLinked { get; set; }
}
