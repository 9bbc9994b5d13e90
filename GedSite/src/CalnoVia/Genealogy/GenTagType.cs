using System.Text;

namespace CalnoVia.Genealogy;

/// <summary>
/// The group a tag type belongs to. The stored group names (default, name, birth, baptism, marriage,
/// divorce, death, burial, other) are the lower-case names.
/// </summary>
public enum TagGroup
{
	Misc = 0,
	Name,
	Birth,
	Baptism,
	Marriage,
	Divorce,
	Death,
	Burial,
	Fact,
	OccupationAndEducation,
	/// <summary>
	/// The made-up tag of a family section.
	/// </summary>
	FAMILY,
	/// <summary>
	/// Tags made up from other people's events (birth of a child, death of a parent, ...).
	/// </summary>
	Virtual,
	/// <summary>
	/// A tag that only carries a heading.
	/// </summary>
	Heading,

	Default = Misc,
	Other = Misc,
}

/// <summary>
/// A kind of tag (Birth, Marriage, Occupation, ...) with its roles and their sentences.
/// </summary>
public sealed class GenTagType
{
	public const string kKeyPrefix = "db.tag-type-";

	private readonly List<Role> _roles = new();

	public GenTagType(string name, TagGroup group, string label)
	{
		Name = name;
		Group = group;
		Label = label;
		Key = GetKeyFromName(name);
	}

	/// <summary>
	/// "db.tag-type-" and the name in lower case.
	/// </summary>
	public string Key { get; }

	public string Name { get; }

	public string Label { get; set; }

	public TagGroup Group { get; set; }

	/// <summary>
	/// The tag of the data file the type stands for ("BIRT", "_MILT", ...); empty for made-up types.
	/// </summary>
	public string SourceTag { get; set; } = string.Empty;

	public IReadOnlyList<Role> Roles => _roles;

	/// <summary>
	/// Adds a role; a role with the same name replaces the one there was.
	/// </summary>
	public void AddRole(Role role)
	{
		int index = _roles.FindIndex(r => string.Equals(r.Name, role.Name, StringComparison.OrdinalIgnoreCase));
		if (index >= 0)
			_roles[index] = role;
		else
			_roles.Add(role);
	}

	public Role? GetRoleByName(string name) => _roles.FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

	/// <summary>
	/// The role named by the participant's role, or null when the type has no such role.
	/// </summary>
	public Role? GetRoleByParticipant(Participant participant) => GetRoleByName(participant.Role);

	/// <summary>
	/// The key of a tag type name: "db.tag-type-" and the name in lower case, with anything other than
	/// letters and digits turned into '-'.
	/// </summary>
	public static string GetKeyFromName(string name)
	{
		StringBuilder sb = new StringBuilder(kKeyPrefix, kKeyPrefix.Length + name.Length);
		foreach (char c in name.Trim())
		{
			sb.Append(char.IsLetterOrDigit(c) ? char.ToLowerInvariant(c) : '-');
		}
		return sb.ToString();
	}

	public override string ToString() => Name;
}

/// <summary>
/// The tag types of the database, by key.
/// </summary>
public sealed class GenTagTypes : IEnumerable<GenTagType>
{
	private readonly Dictionary<string, GenTagType> _byKey = new(StringComparer.OrdinalIgnoreCase);

	public int Count => _byKey.Count;

	public void Add(GenTagType tagType)
	{
		_byKey[tagType.Key] = tagType;
	}

	public bool TryGetTagTypeByKey(string key, out GenTagType tagType) => _byKey.TryGetValue(key, out tagType!);

	public GenTagType? GetTagTypeByName(string name) => _byKey.TryGetValue(GenTagType.GetKeyFromName(name), out GenTagType? t) ? t : null;

	public IEnumerator<GenTagType> GetEnumerator() => _byKey.Values.GetEnumerator();

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>
/// A role in a tag type (principal, witness, ...) with its sentences for women, men and anyone.
/// </summary>
public sealed class Role
{
	private static readonly RoleTemplate emptyTemplate = new RoleTemplate(string.Empty);

	public Role(string name, string label)
	{
		Name = name;
		Label = label;
	}

	public string Name { get; private set; }

	public string Label { get; set; }

	/// <summary>
	/// The sentences came from the data file (a GEDCOM), so they are read with the global sentence parser.
	/// </summary>
	public bool IsFromGedcom { get; set; }

	public RoleTemplate AllTemplate { get; set; } = emptyTemplate;

	public RoleTemplate FemaleTemplate { get; set; } = emptyTemplate;

	public RoleTemplate MaleTemplate { get; set; } = emptyTemplate;

	/// <summary>
	/// The male or female sentence for 'M' or 'F' when there is one, else the sentence for anyone.
	/// </summary>
	public IRoleTemplate GetSentenceByGender(char gender)
	{
		RoleTemplate template = gender switch
		{
			'M' => MaleTemplate,
			'F' => FemaleTemplate,
			_ => AllTemplate,
		};
		return string.IsNullOrEmpty(template.Template) ? AllTemplate : template;
	}

	public void SetName(string name)
	{
		Name = name;
	}

	/// <summary>
	/// A role without sentences.
	/// </summary>
	public static Role NoTemplateRole(string name, string? label = null) => new Role(name, label ?? name);

	public override string ToString() => Name;
}
