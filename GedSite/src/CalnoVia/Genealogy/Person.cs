using System.Globalization;

namespace CalnoVia.Genealogy;

/// <summary>
/// How far a person is on the site. Several old names stand for <see cref="Included"/>.
/// </summary>
public enum PersonIncluded
{
	Included = 0,
	Excluded = 1,
	/// <summary>
	/// The person is in the data the pages use but has no page of their own: links to them are left out.
	/// </summary>
	IncludedButPageNotIncluded = 2,

	None = Included,
	Normal = Included,
	Yes = Included,
	IncludeAlways = Included,
	False = Included,
}

/// <summary>
/// Whether a person's details are limited (living people when people.limit-details is set).
/// </summary>
public enum PersonLimited
{
	Normal = 0,
	Limited = 1,

	None = Normal,
	False = Normal,
}

/// <summary>
/// A person of the database with the tags (names and events) they take part in.
/// </summary>
public sealed class Person : IHasExhibits, IGenItem
{
	/// <summary>
	/// Someone born (or, with no birth, first recorded) more than this many years ago is taken as dead.
	/// </summary>
	public const int kLivingYears = 100;

	private bool? _living;

	public Person(int id)
	{
		ID = id;
	}

	public int ID { get; }

	/// <summary>
	/// The primary name; a person without any name gets an empty one.
	/// </summary>
	public TagName Name { get; set; } = null!;

	/// <summary>
	/// 'M', 'F', or '?' when not known.
	/// </summary>
	public char Gender { get; set; } = '?';

	/// <summary>
	/// The primary birth event, or null.
	/// </summary>
	public TagEvent? Birth { get; set; }

	/// <summary>
	/// The primary death event, or null.
	/// </summary>
	public TagEvent? Death { get; set; }

	/// <summary>
	/// The first burial (or cremation) event, or null.
	/// </summary>
	public TagEvent? Burial { get; set; }

	/// <summary>
	/// The father in the primary family where this person is a child.
	/// </summary>
	public Person? Father { get; set; }

	/// <summary>
	/// The mother in the primary family where this person is a child.
	/// </summary>
	public Person? Mother { get; set; }

	/// <summary>
	/// Every family this person takes part in, as a parent or as a child.
	/// </summary>
	public List<Family> Families { get; } = new();

	/// <summary>
	/// Every tag this person takes part in: names, own events, family events and events witnessed.
	/// </summary>
	public List<Tag> Tags { get; } = new();

	public List<Exhibit> Exhibits { get; } = new();

	public PersonIncluded Included { get; set; } = PersonIncluded.Included;

	public PersonLimited Limited { get; set; } = PersonLimited.Normal;

	/// <summary>
	/// Named attributes of the person (flags and custom facts).
	/// </summary>
	public AttributeTable Attributes { get; } = new();

	/// <summary>
	/// When the record was last changed and how exactly that is known.
	/// </summary>
	public DateTimeDepth ChangeDate { get; set; } = new DateTimeDepth();

	/// <summary>
	/// A flag from the data file (TMG's living flag, a GEDCOM "_LIVING"), or null when the data does not say.
	/// </summary>
	public bool? LivingFlag { get; set; }

	/// <summary>
	/// True when the person is taken to be alive: the data file says so; otherwise nobody with a
	/// death or burial is, and the person lives when the earliest dated event of their own (the birth
	/// first) is less than <see cref="kLivingYears"/> years ago. With no date at all a person is taken
	/// as living when a child, parent or partner is living by their dates.
	/// </summary>
	public bool Living
	{
		get => _living ??= LivingFlag ?? GetLiving();
		set => _living = value;
	}

	private bool GetLiving()
	{
		if (Death != null || Burial != null)
			return false;
		int year = GetEarliestYear();
		if (year != 0)
			return DateTime.Now.Year - year < kLivingYears;
		// No dates of one's own: judge by the nearest relatives who have dates.
		foreach (Family family in Families)
		{
			foreach (Participant participant in family.Participants)
			{
				Person other = participant.Person;
				if (other == this || other.Death != null || other.Burial != null)
					continue;
				int otherYear = other.GetEarliestYear();
				if (otherYear != 0 && DateTime.Now.Year - otherYear < kLivingYears)
					return true;
			}
		}
		return false;
	}

	private int GetEarliestYear()
	{
		if (Birth?.Date != null && Birth.Date.Year != 0)
			return Birth.Date.Year;
		int earliest = 0;
		foreach (Tag tag in Tags)
		{
			if (tag is TagEvent && tag.Participants.Get(this)?.IsPrincipal == true && tag.Date != null && tag.Date.Year != 0)
			{
				if (earliest == 0 || tag.Date.Year < earliest)
					earliest = tag.Date.Year;
			}
		}
		return earliest;
	}

	/// <summary>
	/// The families where this person is a parent (a partner).
	/// </summary>
	public List<Family> GetFamiliesWhereParent() => Families.Where(f => f.Participants.IsParent(this)).ToList();

	/// <summary>
	/// The families where this person is a child.
	/// </summary>
	public List<Family> GetFamiliesWhereChild() => Families.Where(f => f.Participants.Get(this)?.IsChild == true).ToList();

	/// <summary>
	/// Orders people by birth date; people with no birth go last, and equal dates by ID.
	/// </summary>
	public static int CompareByBirth(Person a, Person b)
	{
		GenDateRange? da = a.Birth?.SortDate ?? a.Birth?.Date;
		GenDateRange? db = b.Birth?.SortDate ?? b.Birth?.Date;
		bool hasA = da != null && !da.IsEmpty;
		bool hasB = db != null && !db.IsEmpty;
		if (hasA && hasB)
		{
			int result = da!.CompareTo(db!);
			if (result != 0)
				return result;
		}
		else if (hasA != hasB)
		{
			return hasA ? -1 : 1;
		}
		return a.ID.CompareTo(b.ID);
	}

	/// <summary>
	/// Sorts people by one of the sort options: by-birth, by-birth-desc, by-id, by-last-edited,
	/// by-name (by the culture's rules). An unknown option leaves the list as it is.
	/// </summary>
	public static void Sort(List<Person> people, string sortOption, CultureInfo culture)
	{
		switch (sortOption)
		{
			case "by-birth":
				people.Sort(CompareByBirth);
				break;
			case "by-birth-desc":
				people.Sort((a, b) => CompareByBirth(b, a));
				break;
			case "by-id":
				people.Sort((a, b) => a.ID.CompareTo(b.ID));
				break;
			case "by-last-edited":
				people.Sort((a, b) =>
				{
					int result = b.ChangeDate.DateTime.CompareTo(a.ChangeDate.DateTime);
					return result != 0 ? result : a.ID.CompareTo(b.ID);
				});
				break;
			case "by-name":
				CompareInfo compare = culture.CompareInfo;
				people.Sort((a, b) =>
				{
					int result = compare.Compare(a.Name.Surname, b.Name.Surname, CompareOptions.IgnoreCase);
					if (result == 0)
						result = compare.Compare(a.Name.Given, b.Name.Given, CompareOptions.IgnoreCase);
					if (result == 0)
						result = CompareByBirth(a, b);
					return result;
				});
				break;
		}
	}

	public override string ToString() => $"{Name?.Format()} [{ID}]";
}

/// <summary>
/// Named attributes by name, ignoring case; a name the person does not have reads as an empty value.
/// </summary>
public sealed class AttributeTable : Dictionary<string, string>
{
	public AttributeTable() : base(StringComparer.OrdinalIgnoreCase)
	{
	}

	public new string this[string name]
	{
		get => TryGetValue(name, out string? value) ? value : string.Empty;
		set => base[name] = value;
	}
}
