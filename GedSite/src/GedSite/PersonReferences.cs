using CalnoVia.Genealogy;

namespace GedSite;

public enum PersonReferenceSourceType
{
    UserPage,
    Custom,
    Other,
    Chart,
}

/// <summary>A page or item that links to people (a user page, an index, a chart, a list).</summary>
public sealed class PersonReferenceSource
{
    public PersonReferenceSource(string key, string title, PersonReferenceSourceType sourceType)
    {
        Key = key;
        Title = title;
        SourceType = sourceType;
    }

    public string Key { get; }

    public string Title { get; }

    public PersonReferenceSourceType SourceType { get; }
}

/// <summary>One link to a person from a source, with its href.</summary>
public sealed class PersonReference
{
    public PersonReference(Person person, string href, PersonReferenceSource source)
    {
        Person = person;
        HRef = href;
        Source = source;
    }

    public Person Person { get; }

    public string HRef { get; }

    public PersonReferenceSource Source { get; }
}

/// <summary>
/// The links to people from pages other than the person pages, collected while the site is made,
/// keyed by the person's ID.
/// </summary>
public sealed class PersonReferences
{
    private readonly Dictionary<string, PersonReferenceSource> _sources = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<int, List<PersonReference>> _references = new();

    public PersonReferenceSource? GetSource(string key)
    {
        return _sources.TryGetValue(key, out var source) ? source : null;
    }

    public PersonReferenceSource AddSource(string key, string title, PersonReferenceSourceType sourceType = PersonReferenceSourceType.Other)
    {
        var source = new PersonReferenceSource(key, title, sourceType);
        _sources[key] = source;
        return source;
    }

    public void AddReference(Person person, string href, PersonReferenceSource source)
    {
        if (!_references.TryGetValue(person.ID, out var list))
        {
            list = new List<PersonReference>();
            _references.Add(person.ID, list);
        }
        list.Add(new PersonReference(person, href, source));
    }

    public List<PersonReference> GetReferences(int personId)
    {
        return _references.TryGetValue(personId, out var list) ? list : new List<PersonReference>();
    }
}
