namespace CalnoVia.Genealogy;

/// <summary>
/// What kind of data about a person a filter setting covers.
/// </summary>
public enum PersonFilterGroup
{
	/// <summary>
	/// That the person exists at all; always shown.
	/// </summary>
	RecordExists,
	/// <summary>
	/// Birth, marriage, death and burial.
	/// </summary>
	VitalFacts,
	/// <summary>
	/// The person's name.
	/// </summary>
	LastName,
	/// <summary>
	/// Every other event and detail.
	/// </summary>
	Detail,
}

/// <summary>
/// Where on the site data about a person appears. The names the page makers use for their own
/// places are the same as <see cref="PersonText"/>.
/// </summary>
public enum PersonFilterArea
{
	PersonPageExists,
	PersonText,
	ListLink,
	ListPerson,
	NameLookup,
	DatabaseSearch,
	External,

	Html = PersonText,
	FamilySection = PersonText,
	Normal = PersonText,
	Other = PersonText,
	Charts = PersonText,
	OriginalName = PersonText,
	PartnerName = PersonText,
	FamilyPartner = PersonText,
	FamilyChild = PersonText,
	ParentsAndSibling = PersonText,
	Tree = PersonText,
}

/// <summary>
/// Sets up a <see cref="PersonFilter"/> from the settings.
/// </summary>
public interface IPersonFilterInitializer
{
	void Initialize(PersonFilter personFilter);
}

/// <summary>
/// Says what may be shown of people who are excluded from the site or whose details are limited.
/// Included people with full details are always shown. For an excluded person each group of data
/// is shown in an area only when its setting is on; a limited person is shown, and their vital facts
/// and details follow the settings.
/// </summary>
public sealed class PersonFilter
{
	private readonly bool[,] _filters = new bool[4, 7];

	public PersonFilter(IPersonFilterInitializer initializer)
	{
		initializer.Initialize(this);
	}

	/// <summary>
	/// The settings key (after "people.") of a group in an area, e.g. "last-name-person-text".
	/// </summary>
	public string GetFilterKey(PersonFilterGroup group, PersonFilterArea area) => group.GetNameLower() + "-" + area.GetNameLower();

	public void SetFilter(PersonFilterGroup group, PersonFilterArea area, bool value)
	{
		_filters[(int)group, (int)area] = value;
	}

	public bool GetFilter(PersonFilterGroup group, PersonFilterArea area) => group == PersonFilterGroup.RecordExists || _filters[(int)group, (int)area];

	/// <summary>
	/// May the person (their name, a link to them) appear in the area.
	/// </summary>
	public bool ShowPersonByArea(Person person, PersonFilterArea area)
	{
		if (person.Included != PersonIncluded.Excluded)
			return true;
		return GetFilter(PersonFilterGroup.LastName, area);
	}

	/// <summary>
	/// May the tag be shown with the participant, given the participant's person.
	/// </summary>
	public bool ShowTag(Participant participant, Tag tag) => ShowTag(participant.Person, tag);

	/// <summary>
	/// May the tag be shown for the person: always for an included person with full details; else
	/// names follow the name setting, vital events the vital facts setting, and other tags the
	/// detail setting.
	/// </summary>
	public bool ShowTag(Person person, Tag tag)
	{
		if (person.Included != PersonIncluded.Excluded && person.Limited != PersonLimited.Limited)
			return true;
		PersonFilterGroup group = tag is TagName ? PersonFilterGroup.LastName
			: IsVital(tag.TagType.Group) ? PersonFilterGroup.VitalFacts : PersonFilterGroup.Detail;
		bool show = GetFilter(group, PersonFilterArea.PersonText);
		if (person.Included == PersonIncluded.Excluded)
			show &= GetFilter(PersonFilterGroup.LastName, PersonFilterArea.PersonText);
		return show;
	}

	/// <summary>
	/// May the family section note of a family with this partner be shown (a detail of the partner).
	/// </summary>
	public bool ShowTagFsn(Person? partner)
	{
		if (partner == null || (partner.Included != PersonIncluded.Excluded && partner.Limited != PersonLimited.Limited))
			return true;
		return GetFilter(PersonFilterGroup.Detail, PersonFilterArea.PersonText);
	}

	private static bool IsVital(TagGroup group) => group is TagGroup.Birth or TagGroup.Baptism or TagGroup.Marriage or TagGroup.Death or TagGroup.Burial;
}
