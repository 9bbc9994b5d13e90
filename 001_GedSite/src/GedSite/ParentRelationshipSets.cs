using CalnoVia.Properties;

namespace GedSite;

/// <summary>The son and daughter labels of one parent relationship ("adopted son").</summary>
internal sealed class ParentRelationshipSet
{
    public ParentRelationshipSet(string son, string daughter)
    {
        Son = son;
        Daughter = daughter;
    }

    public string Son { get; }

    public string Daughter { get; }
}

/// <summary>
/// Child labels by relationship, from "strings-parent-relationships". Each value holds the son
/// and the daughter label separated by "||"; one label serves both.
/// </summary>
internal sealed class ParentRelationshipSets
{
    private static readonly string[] kRelations =
    [
        "adopted", "birth", "candidate", "foster", "godparent", "guardian", "illegitimate", "other",
        "private", "related", "sealing", "step", "unknown",
    ];

    private readonly Dictionary<string, ParentRelationshipSet> _sets = new(StringComparer.OrdinalIgnoreCase);

    public ParentRelationshipSets(PropertiesContext pc)
    {
        foreach (string relation in kRelations)
        {
            string key = "strings-parent-relationships." + relation;
            string value = pc.GetStringsValue(key);
            if (string.IsNullOrEmpty(value) || value == key)
            {
                continue;
            }
            _sets[relation] = new ParentRelationshipSet(pc.GetStringsValue(key, 0), pc.GetStringsValue(key, 1));
        }
    }

    public bool TryGetValue(string relation, out ParentRelationshipSet set)
    {
        return _sets.TryGetValue(relation ?? string.Empty, out set!);
    }
}
