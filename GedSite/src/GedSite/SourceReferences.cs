using CalnoVia.Genealogy;

namespace GedSite;

/// <summary>A source cited somewhere on the site, which gets a source page.</summary>
public sealed class SourceReference
{
    public SourceReference(int id)
    {
        ID = id;
    }

    public int ID { get; }
}

/// <summary>
/// The sources cited while the pages are made, each once, in order of ID. The source pages are
/// made for these after the person pages.
/// </summary>
public sealed class SourceReferences
{
    private readonly SortedDictionary<int, SourceReference> _references = new();

    public int Count => _references.Count;

    public void AddReference(int sourceId)
    {
        if (sourceId >= 0 && !_references.ContainsKey(sourceId))
        {
            _references.Add(sourceId, new SourceReference(sourceId));
        }
    }

    /// <summary>A citation without a source adds nothing.</summary>
    public void AddReference(Citation citation)
    {
        if (citation.Source != null)
        {
            AddReference(citation.Source.ID);
        }
    }

    public List<SourceReference> ToList() => _references.Values.ToList();
}
