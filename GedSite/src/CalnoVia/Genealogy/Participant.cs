namespace CalnoVia.Genealogy;

/// <summary>
/// How a person takes part in a tag or a family.
/// </summary>
public enum ParticipantCode
{
	Principal = 0,
	Witness = 1,
	Father = 2,
	Mother = 3,
	/// <summary>
	/// A parent whose gender is not known.
	/// </summary>
	Parent = 4,
	Child = 5,
}

/// <summary>
/// A person taking part in a tag (a name or an event) or in a family.
/// </summary>
public sealed class Participant
{
	public const string kRolePrincipal = "principal";
	public const string kRoleWitness = "witness";
	public const string kRoleFather = "father";
	public const string kRoleMother = "mother";
	public const string kRoleParent = "parent";
	public const string kRoleChild = "child";

	private TagName? _name;

	public Participant(Person person, ParticipantCode code, bool isPrimary, string? role)
	{
		Person = person;
		Code = code;
		IsPrimary = isPrimary;
		Role = role ?? GetDefaultRole(code);
	}

	public Person Person { get; }

	public ParticipantCode Code { get; }

	/// <summary>
	/// The name used for this participation; the person's primary name when none was given.
	/// </summary>
	public TagName? Name
	{
		get => _name ?? Person.Name;
		set => _name = value;
	}

	/// <summary>
	/// The role name (or a TMG role code: "00001" principal, "00002" witness).
	/// </summary>
	public string Role { get; set; }

	/// <summary>
	/// The role's label for display, set by <see cref="Participants.SetLabels"/>.
	/// </summary>
	public string Label { get; set; } = string.Empty;

	/// <summary>
	/// A child's relationship to the father (birth, adopted, ...); empty for birth or unknown.
	/// </summary>
	public string LabelFather { get; set; } = string.Empty;

	/// <summary>
	/// A child's relationship to the mother (birth, adopted, ...); empty for birth or unknown.
	/// </summary>
	public string LabelMother { get; set; } = string.Empty;

	/// <summary>
	/// This participant's own sentence (a witness sentence); empty to use the role's.
	/// </summary>
	public string Sentence { get; set; } = string.Empty;

	/// <summary>
	/// The tag is primary for this person (their primary name or birth, their primary parents).
	/// </summary>
	public bool IsPrimary { get; set; }

	/// <summary>
	/// A principal of the tag, or a parent of a family, rather than a witness or child.
	/// </summary>
	public bool IsPrincipal => Code is ParticipantCode.Principal or ParticipantCode.Father or ParticipantCode.Mother or ParticipantCode.Parent;

	public bool IsParent => Code is ParticipantCode.Father or ParticipantCode.Mother or ParticipantCode.Parent;

	public bool IsChild => Code == ParticipantCode.Child;

	/// <summary>
	/// The parent code for the person's gender.
	/// </summary>
	public static ParticipantCode CodeByGenderForParent(Person person) => person.Gender switch
	{
		'M' => ParticipantCode.Father,
		'F' => ParticipantCode.Mother,
		_ => ParticipantCode.Parent,
	};

	private static string GetDefaultRole(ParticipantCode code) => code switch
	{
		ParticipantCode.Principal => kRolePrincipal,
		ParticipantCode.Witness => kRoleWitness,
		ParticipantCode.Father => kRoleFather,
		ParticipantCode.Mother => kRoleMother,
		ParticipantCode.Parent => kRoleParent,
		_ => kRoleChild,
	};

	public override string ToString() => $"{Person} ({Role})";
}

/// <summary>
/// The people taking part in a tag or a family.
/// </summary>
public sealed class Participants : List<Participant>
{
	public Participants()
	{
	}

	public Participants(IEnumerable<Participant> participants) : base(participants)
	{
	}

	/// <summary>
	/// The person's participation, or null when the person takes no part.
	/// </summary>
	public Participant? Get(Person person)
	{
		foreach (Participant participant in this)
		{
			if (participant.Person == person)
				return participant;
		}
		return null;
	}

	public bool IsParent(Person person) => Get(person)?.IsParent ?? false;

	public bool IsPrimaryFor(Person person) => Get(person)?.IsPrimary ?? false;

	/// <summary>
	/// The other parent of a family: a parent other than the person.
	/// </summary>
	public Participant? GetSpouseOf(Person person)
	{
		foreach (Participant participant in this)
		{
			if (participant.IsParent && participant.Person != person)
				return participant;
		}
		return null;
	}

	/// <summary>
	/// A principal other than the person (the partner in a marriage).
	/// </summary>
	public Participant? GetOtherPrincipal(Person person)
	{
		foreach (Participant participant in this)
		{
			if (participant.IsPrincipal && participant.Person != person)
				return participant;
		}
		return null;
	}

	public IEnumerable<Participant> Children => this.Where(p => p.IsChild);

	/// <summary>
	/// Sets each participant's label from the tag type's role; a role the tag type does not know keeps its name.
	/// </summary>
	public void SetLabels(Tag tag)
	{
		foreach (Participant participant in this)
		{
			Role? role = tag.TagType.GetRoleByParticipant(participant);
			participant.Label = role?.Label ?? participant.Role;
		}
	}
}
