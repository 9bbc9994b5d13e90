using CalnoVia.Properties;

namespace CalnoVia.Genealogy;

/// <summary>
/// The words for a child by relation to a parent ("adopted son", "adopted daughter").
/// </summary>
public sealed class ParentRelationshipSet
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
/// The child words of each relation (birth, adopted, foster, step, ...) from the strings
/// "strings-parent-relationships.&lt;relation&gt;", written "son||daughter".
/// </summary>
public sealed class ParentRelationshipSets
{
	private const string kGroup = "strings-parent-relationships";

	private readonly PropertiesContext _pc;
	private readonly Dictionary<string, ParentRelationshipSet?> _sets = new(StringComparer.OrdinalIgnoreCase);

	public ParentRelationshipSets(PropertiesContext pc)
	{
		_pc = pc;
	}

	/// <summary>
	/// The words of the relation; false when the strings have none.
	/// </summary>
	public bool TryGetValue(string relation, out ParentRelationshipSet set)
	{
		if (!_sets.TryGetValue(relation, out ParentRelationshipSet? found))
		{
			string key = kGroup + "." + relation.ToLowerInvariant();
			string value = _pc.GetStringsValue(key);
			found = string.IsNullOrEmpty(value) || value == key ? null : new ParentRelationshipSet(_pc.GetStringsValue(key, 0), _pc.GetStringsValue(key, 1));
			_sets[relation] = found;
		}
		set = found!;
		return found != null;
	}
}
