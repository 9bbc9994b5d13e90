using System.Globalization;
using System.Xml;
using CalnoVia.Properties;

namespace CalnoVia.Genealogy.Criteria;

/// <summary>
/// A test of the person alone.
/// </summary>
internal sealed class TermPerson : CriteriaTerm
{
	private readonly Func<Person, bool> _test;

	public TermPerson(PropertiesContext pc, XmlElement element, Func<Person, bool> test)
	{
		_test = test;
	}

	protected override bool Test(Person person) => _test(person);
}

/// <summary>
/// The person's ID is in the list (criteria-list.criteria-list): IDs and ranges, "1, 5, 10-12".
/// </summary>
internal sealed class TermPersonList : CriteriaTerm
{
	private readonly HashSet<int> _ids = new();

	public TermPersonList(PropertiesContext pc, XmlElement element)
	{
		string list = new Values(pc, element).String("criteria-list.criteria-list");
		foreach (string part in list.Split([',', ';', ' '], StringSplitOptions.RemoveEmptyEntries))
		{
			string[] range = part.Split('-');
			if (range.Length == 2 && int.TryParse(range[0], out int from) && int.TryParse(range[1], out int to))
			{
				for (int id = from; id <= to && id - from < 100000; id++)
					_ids.Add(id);
			}
			else if (int.TryParse(part, out int id))
			{
				_ids.Add(id);
			}
		}
	}

	protected override bool Test(Person person) => _ids.Contains(person.ID);
}

/// <summary>
/// The person's gender (criteria.gender: M, F, or U for unknown, or genders joined by "-or-", as in
/// "female-or-male").
/// </summary>
internal sealed class TermPersonGender : CriteriaTerm
{
	private readonly char[] _genders;

	public TermPersonGender(PropertiesContext pc, XmlElement element)
	{
		string gender = new Values(pc, element).String("criteria.gender").Trim().ToUpperInvariant();
		_genders = gender.Length == 0 ? ['?'] : gender.Split(["-OR-"], StringSplitOptions.RemoveEmptyEntries).Select(g => g[0]).ToArray();
	}

	protected override bool Test(Person person) => _genders.Any(g => g is 'M' or 'F' ? person.Gender == g : person.Gender is not ('M' or 'F'));
}

/// <summary>
/// The person's ID compared with a number (criteria-person-id.operator, criteria.count-numeric).
/// </summary>
internal sealed class TermPersonId : CriteriaTerm
{
	private readonly string _operator;
	private readonly int _id;

	public TermPersonId(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_operator = values.String("criteria-person-id.operator");
		_id = values.Int("criteria.count-numeric");
	}

	protected override bool Test(Person person) => CompareNumber(_operator, person.ID, _id);
}

/// <summary>
/// The person is on the site (criteria.included: included, excluded, or not-linked for a person without a page).
/// </summary>
internal sealed class TermPersonIncluded : CriteriaTerm
{
	private readonly string _included;

	public TermPersonIncluded(PropertiesContext pc, XmlElement element)
	{
		_included = new Values(pc, element).String("criteria.included").Trim().ToLowerInvariant();
	}

	protected override bool Test(Person person) => _included switch
	{
		"excluded" or "0" => person.Included == PersonIncluded.Excluded,
		"not-linked" or "page-not-included" => person.Included == PersonIncluded.IncludedButPageNotIncluded,
		_ => person.Included != PersonIncluded.Excluded,
	};
}

/// <summary>
/// A named attribute of the person compared with a text (criteria.attribute-name,
/// criteria-person-attribute.operator and .comparand); "matches" takes a regular expression.
/// </summary>
internal sealed class TermPersonAttribute : CriteriaTerm
{
	private readonly string _name;
	private readonly TextPredicate _predicate;

	public TermPersonAttribute(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_name = values.String("criteria.attribute-name");
		_predicate = new TextPredicate(values.String("criteria-person-attribute.operator"), values.String("criteria-person-attribute.comparand"));
	}

	protected override bool Test(Person person) => _predicate.Filter(person.Attributes.TryGetValue(_name, out string? value) ? value : string.Empty);
}

/// <summary>
/// The person's age in whole years compared with a number: at death (at-death), or now for the
/// living (if-alive); people with no birth year, or who do not fit the age type, fail.
/// </summary>
internal sealed class TermPersonAge : CriteriaTerm
{
	private readonly string _ageType;
	private readonly string _operator;
	private readonly int _years;

	public TermPersonAge(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_ageType = values.String("criteria-person-age.age-type");
		_operator = values.String("criteria.operator-numeric");
		_years = values.Int("criteria.count-years", values.Int("criteria.count-numeric"));
	}

	protected override bool Test(Person person)
	{
		int? age = _ageType == "if-alive" ? (person.Living ? Ages.Years(person.Birth?.Date, DateTime.Today) : null)
			: person.Death == null ? null : Ages.Years(person.Birth?.Date, person.Death.Date);
		return age.HasValue && CompareNumber(_operator, age.Value, _years);
	}
}

internal static class Ages
{
	public static int? Years(GenDateRange? from, DateTime to) => Years(from, new GenDateRange(to));

	/// <summary>
	/// Whole years from one date to another; null when either has no year.
	/// </summary>
	public static int? Years(GenDateRange? from, GenDateRange? to)
	{
		if (from == null || to == null || !from.IsRegular || !to.IsRegular || from.Year == 0 || to.Year == 0)
			return null;
		GenDateValue a = from.Date1.IsEmpty ? from.Date2 : from.Date1;
		GenDateValue b = to.Date1.IsEmpty ? to.Date2 : to.Date1;
		int years = b.SignedYear - a.SignedYear;
		if (a.Month != 0 && b.Month != 0 && (b.Month < a.Month || (b.Month == a.Month && a.Day != 0 && b.Day != 0 && b.Day < a.Day)))
			years--;
		return years;
	}
}

/// <summary>
/// When the person's record last changed (criteria.date-operator: before, after, between, within
/// the last date-count date-unit days, weeks, months or years).
/// </summary>
internal sealed class TermPersonLastEdited : CriteriaTerm
{
	private readonly string _operator;
	private readonly DateTime _value1;
	private readonly DateTime _value2;
	private readonly int _count;
	private readonly string _unit;

	public TermPersonLastEdited(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_operator = values.String("criteria.date-operator").Trim().ToLowerInvariant();
		_value1 = ParseDate(values.String("criteria.date-value1"));
		_value2 = ParseDate(values.String("criteria.date-value2"));
		_count = values.Int("criteria.date-count");
		_unit = values.String("criteria.date-unit").Trim().ToLowerInvariant();
	}

	private static DateTime ParseDate(string text)
	{
		if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime date))
			return date;
		GenDateRange range = GenDateRange.Parse(text);
		return range.IsRegular ? new DateTime(Math.Max(1, range.Year), Math.Max(1, range.Date1.Month), Math.Max(1, range.Date1.Day)) : DateTime.MinValue;
	}

	protected override bool Test(Person person)
	{
		if (person.ChangeDate.Depth == DateDepth.Empty)
			return false;
		DateTime changed = person.ChangeDate.DateTime;
		switch (_operator)
		{
			case "before":
				return changed < _value1;
			case "after":
				return changed > _value1;
			case "between":
				return changed >= _value1 && changed <= _value2;
			default:
				DateTime since = _unit switch
				{
					"days" or "day" => DateTime.Now.AddDays(-_count),
					"weeks" or "week" => DateTime.Now.AddDays(-7 * _count),
					"months" or "month" => DateTime.Now.AddMonths(-_count),
					_ => DateTime.Now.AddYears(-_count),
				};
				return changed >= since;
		}
	}
}

/// <summary>
/// The person has (or, for criteria.primary-image "0", has not) a primary image.
/// </summary>
internal sealed class TermPrimaryImage : CriteriaTerm
{
	private readonly bool _has;

	public TermPrimaryImage(PropertiesContext pc, XmlElement element)
	{
		string value = new Values(pc, element).String("criteria.primary-image").Trim();
		_has = value is not ("0" or "no" or "false");
	}

	protected override bool Test(Person person) => person.Exhibits.Any(e => e.IsPrimary == true && e.ExhibitType == ExhibitType.Image) == _has;
}

/// <summary>
/// Relatives of a subject (criteria.subject): ancestors, descendants, cousins within generations,
/// or the Y-DNA / mtDNA line of descent (criteria.dna-type).
/// </summary>
internal sealed class TermRelatives : CriteriaTerm
{
	public enum Kind { Ancestors, Descendants, Cousins, DnaLine }

	private readonly Kind _kind;
	private readonly int _subjectId;
	private readonly int _min;
	private readonly int _max;
	private readonly bool _includeSubject;
	private readonly bool _includeSpouses;
	private readonly bool _includeSiblings;
	private readonly bool _includeSiblingSpouses;
	private readonly string _dnaType;
	private readonly string _cacheKey = Guid.NewGuid().ToString();

	public TermRelatives(PropertiesContext pc, XmlElement element, Kind kind)
	{
		Values values = new(pc, element);
		_kind = kind;
		_subjectId = values.Int("criteria.subject", -1);
		_min = values.Int("criteria.generations-min", 0);
		_max = values.Int("criteria.generations-max", values.Int("criteria.max-generations", 0));
		if (_max <= 0)
			_max = int.MaxValue;
		_includeSubject = values.Bool("criteria.include-subject");
		_includeSpouses = values.Bool("criteria.include-spouses");
		_includeSiblings = values.Bool("criteria.include-siblings");
		_includeSiblingSpouses = values.Bool("criteria.include-sibling-spouses");
		_dnaType = values.String("criteria.dna-type").Trim().ToLowerInvariant();
	}

	protected override bool Test(Person person) => Database.GetCriteriaCache(_cacheKey, GetPeople).Contains(person.ID);

	private HashSet<int> GetPeople()
	{
		HashSet<int> result = new();
		Person? subject = Database.People.GetItemOrNull(_subjectId);
		if (subject == null)
			return result;
		Dictionary<int, int> found = _kind switch
		{
			Kind.Ancestors => Walk(subject, Lineage.GetParents),
			Kind.Descendants => Walk(subject, Lineage.GetChildren),
			Kind.DnaLine => Walk(subject, p => Lineage.GetChildren(p).Where(c => _dnaType.StartsWith("y") ? p.Gender == 'M' && c.Gender == 'M' : p.Gender == 'F')),
			_ => Cousins(subject),
		};
		foreach (KeyValuePair<int, int> pair in found)
		{
			if (pair.Value == 0 ? _includeSubject : pair.Value >= _min && pair.Value <= _max)
				result.Add(pair.Key);
		}
		if (_kind == Kind.Cousins && _includeSiblings)
		{
			foreach (Person sibling in Siblings(subject))
			{
				result.Add(sibling.ID);
				if (_includeSiblingSpouses)
					AddSpouses(sibling, result);
			}
		}
		if (_includeSpouses)
		{
			foreach (int id in result.ToList())
				AddSpouses(Database.People[id], result);
		}
		return result;
	}

	private static void AddSpouses(Person person, HashSet<int> result)
	{
		foreach (Family family in person.GetFamiliesWhereParent())
		{
			Participant? spouse = family.Participants.GetSpouseOf(person);
			if (spouse != null)
				result.Add(spouse.Person.ID);
		}
	}

	private static IEnumerable<Person> Siblings(Person person)
	{
		return person.GetFamiliesWhereChild().SelectMany(f => f.Children).Where(c => c != person).Distinct();
	}

	/// <summary>
	/// Everybody reached by the step, with the number of steps (the subject is 0).
	/// </summary>
	private static Dictionary<int, int> Walk(Person subject, Func<Person, IEnumerable<Person>> next)
	{
		Dictionary<int, int> distance = new() { [subject.ID] = 0 };
		Queue<Person> queue = new();
		queue.Enqueue(subject);
		while (queue.Count > 0)
		{
			Person person = queue.Dequeue();
			foreach (Person other in next(person))
			{
				if (distance.ContainsKey(other.ID))
					continue;
				distance[other.ID] = distance[person.ID] + 1;
				queue.Enqueue(other);
			}
		}
		return distance;
	}

	/// <summary>
	/// Cousins: the descendants of the subject's ancestors, where both lines to the common ancestor
	/// are at least one and at most the maximum generations long; the number is the subject's side.
	/// </summary>
	private Dictionary<int, int> Cousins(Person subject)
	{
		Dictionary<int, int> result = new() { [subject.ID] = 0 };
		Dictionary<int, int> ancestors = Walk(subject, Lineage.GetParents);
		foreach (KeyValuePair<int, int> ancestor in ancestors)
		{
			if (ancestor.Value < 2 || ancestor.Value > _max)
				continue;
			Person? person = Database.People.GetItemOrNull(ancestor.Key);
			if (person == null)
				continue;
			foreach (KeyValuePair<int, int> descendant in Walk(person, Lineage.GetChildren))
			{
				if (descendant.Value >= 2 && descendant.Value <= _max && !ancestors.ContainsKey(descendant.Key) && !result.ContainsKey(descendant.Key))
					result[descendant.Key] = Math.Max(1, ancestor.Value - 1);
			}
		}
		return result;
	}
}

/// <summary>
/// How many events, names or citations the person has (as a principal), compared with a number
/// (criteria.operator-numeric, criteria.count-numeric). With a tag, the count is the tag's citations.
/// </summary>
internal sealed class TermCount : CriteriaTerm
{
	public enum Kind { Events, Names, Citations }

	private readonly Kind _kind;
	private readonly string _operator;
	private readonly int _count;

	public TermCount(PropertiesContext pc, XmlElement element, Kind kind)
	{
		Values values = new(pc, element);
		_kind = kind;
		_operator = values.String("criteria.operator-numeric");
		_count = values.Int("criteria.count-numeric");
	}

	protected override bool Test(Person person)
	{
		IEnumerable<Tag> tags = person.Tags.Where(t => t.Participants.Get(person)?.IsPrincipal == true);
		int count = _kind switch
		{
			Kind.Events => tags.Count(t => t is TagEvent),
			Kind.Names => tags.Count(t => t is TagName),
			_ => tags.Sum(t => t.Citations.Count),
		};
		return CompareNumber(_operator, count, _count);
	}

	protected override bool Test(Person person, Tag tag) => _kind == Kind.Citations ? CompareNumber(_operator, tag.Citations.Count, _count) : Test(person);
}

/// <summary>
/// A test of a tag; with a person alone, true when any of the person's tags passes.
/// </summary>
internal abstract class TagTerm : CriteriaTerm
{
	protected override bool Test(Person person) => person.Tags.Any(t => Test(person, t));

	protected abstract override bool Test(Person person, Tag tag);
}

/// <summary>
/// The tag type's group equals (or, with operator not-equals, does not equal) a group name.
/// </summary>
internal sealed class TermTagGroup : TagTerm
{
	private readonly string _group;
	private readonly bool _equals;

	public TermTagGroup(PropertiesContext pc, XmlElement element, string prefix)
	{
		Values values = new(pc, element);
		_group = values.String(prefix + ".group").Trim();
		_equals = !values.String(prefix + ".operator").Trim().ToLowerInvariant().StartsWith("not");
	}

	protected override bool Test(Person person, Tag tag)
	{
		bool same = tag.TagType.Group.ToString().Equals(_group, StringComparison.OrdinalIgnoreCase)
			|| tag.TagType.Group.GetNameLower().Equals(_group, StringComparison.OrdinalIgnoreCase);
		return same == _equals;
	}
}

/// <summary>
/// The person is a principal or a witness of the tag (item.tag-filter-witnessed: both,
/// principal-only, witness-only).
/// </summary>
internal sealed class TermEventPrincipal : TagTerm
{
	private readonly string _witnessed;

	public TermEventPrincipal(PropertiesContext pc, XmlElement element)
	{
		_witnessed = new Values(pc, element).String("item.tag-filter-witnessed").Trim();
	}

	protected override bool Test(Person person, Tag tag)
	{
		Participant? participant = tag.Participants.Get(person);
		return _witnessed switch
		{
			"principal-only" => participant?.IsPrincipal == true,
			"witness-only" => participant != null && !participant.IsPrincipal,
			_ => true,
		};
	}
}

/// <summary>
/// The person's role in the tag compared with a text.
/// </summary>
internal sealed class TermEventRole : TagTerm
{
	private readonly TextPredicate _predicate;

	public TermEventRole(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_predicate = new TextPredicate(values.String("criteria-event-role.operator"), values.String("criteria-event-role.comparand"));
	}

	protected override bool Test(Person person, Tag tag)
	{
		Participant? participant = tag.Participants.Get(person);
		return participant != null && (_predicate.Filter(participant.Role) || (participant.Label.Length > 0 && _predicate.Filter(participant.Label)));
	}
}

/// <summary>
/// The tag's type (item.tag-filter-type: all; bmdb-only, the birth, marriage, death and burial
/// groups; selected, the tag types of the list).
/// </summary>
internal sealed class TermTagType : TagTerm
{
	private readonly string _type;
	private readonly HashSet<string> _keys;

	public TermTagType(PropertiesContext pc, XmlElement element, string listKey)
	{
		Values values = new(pc, element);
		_type = values.String("item.tag-filter-type").Trim();
		_keys = new HashSet<string>(values.Items(listKey), StringComparer.OrdinalIgnoreCase);
	}

	protected override bool Test(Person person, Tag tag) => _type switch
	{
		"bmdb-only" => tag.TagType.Group is TagGroup.Birth or TagGroup.Baptism or TagGroup.Marriage or TagGroup.Divorce or TagGroup.Death or TagGroup.Burial,
		"selected" => _keys.Contains(tag.TagType.Key),
		_ => true,
	};
}

/// <summary>
/// The tag is primary for the person (item.tag-filter-primary: both, primary-only, not-primary).
/// </summary>
internal sealed class TermTagPrimary : TagTerm
{
	private readonly string _primary;

	public TermTagPrimary(PropertiesContext pc, XmlElement element)
	{
		_primary = new Values(pc, element).String("item.tag-filter-primary").Trim();
	}

	protected override bool Test(Person person, Tag tag)
	{
		bool isPrimary = tag.Participants.Get(person)?.IsPrimary == true;
		return _primary switch
		{
			"primary-only" => isPrimary,
			"not-primary" => !isPrimary,
			_ => true,
		};
	}
}

/// <summary>
/// The tag cites a source whose number compares with the one given.
/// </summary>
internal sealed class TermSourceNumber : TagTerm
{
	private readonly string _operator;
	private readonly int _number;

	public TermSourceNumber(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_operator = values.String("criteria-source-number.operator");
		_number = values.Int("criteria-source-number.source-number");
	}

	protected override bool Test(Person person, Tag tag) => tag.Citations.Any(c => c.Source != null && CompareNumber(_operator, c.Source.ID, _number));
}

/// <summary>
/// A part of one of the tag's citations (from "citation"), or of their sources (from "source"), compared with a text.
/// </summary>
internal sealed class TermCitationPart : TagTerm
{
	private readonly string _part;
	private readonly bool _fromSource;
	private readonly TextPredicate _predicate;

	public TermCitationPart(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_part = values.String("criteria-citation-part.part");
		_fromSource = values.String("criteria-citation-part.from").Trim().Equals("source", StringComparison.OrdinalIgnoreCase);
		_predicate = new TextPredicate(values.String("criteria-citation-part.operator"), values.String("criteria-citation-part.comparand"));
	}

	protected override bool Test(Person person, Tag tag)
		=> tag.Citations.Any(c => _predicate.Filter(_fromSource ? c.Source?.Parts[_part] ?? string.Empty : c.Parts[_part]));
}

/// <summary>
/// The tag's date compared with dates given (criteria.date-operator: before, after, between, on;
/// criteria.date-value1 and 2); approximate dates count only with criteria.allow-approximate.
/// </summary>
internal sealed class TermTagDate : TagTerm
{
	private readonly string _operator;
	private readonly GenDateRange _value1;
	private readonly GenDateRange _value2;
	private readonly bool _allowApproximate;

	public TermTagDate(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_operator = values.String("criteria.date-operator").Trim().ToLowerInvariant();
		_value1 = GenDateRange.Parse(values.String("criteria.date-value1"));
		_value2 = GenDateRange.Parse(values.String("criteria.date-value2"));
		_allowApproximate = values.Bool("criteria.allow-approximate");
	}

	protected override bool Test(Person person, Tag tag)
	{
		GenDateRange date = tag.Date;
		if (date == null || !date.IsRegular)
			return false;
		if (!_allowApproximate && date.RangeType != GenDateRangeType.Exact)
			return false;
		return _operator switch
		{
			"before" => date.CompareTo(_value1) < 0,
			"after" => date.CompareTo(_value1) > 0,
			"between" or "between-and" => date.CompareTo(_value1) >= 0 && date.CompareTo(_value2) <= 0,
			_ => date.Year == _value1.Year && (_value1.Date1.Month == 0 || date.Date1.Month == _value1.Date1.Month)
				&& (_value1.Date1.Day == 0 || date.Date1.Day == _value1.Date1.Day),
		};
	}
}

/// <summary>
/// The tag's date is of a kind that is ticked: its presence (empty, regular, text), its modifier
/// (unmodified, about, before, ...), and how much of it is known (year, year-month, year-month-day).
/// A group with nothing ticked lets every date through.
/// </summary>
internal sealed class TermTagDateRestriction : TagTerm
{
	private const string kPrefix = "criteria-tag-date-restriction.";

	private static readonly (string Name, GenDateRangeType Type)[] modifiers =
	[
		("unmodified", GenDateRangeType.Exact), ("about", GenDateRangeType.About), ("after", GenDateRangeType.After),
		("before", GenDateRangeType.Before), ("between-and", GenDateRangeType.BetweenAnd), ("calculated", GenDateRangeType.Calculated),
		("circa", GenDateRangeType.Circa), ("either-or", GenDateRangeType.EitherOr), ("estimated", GenDateRangeType.Estimated),
		("from-to", GenDateRangeType.FromTo), ("interpreted", GenDateRangeType.Interpreted), ("say", GenDateRangeType.Say),
		("to", GenDateRangeType.To),
	];

	private readonly HashSet<string> _ticked = new();

	public TermTagDateRestriction(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		foreach (string name in modifiers.Select(m => m.Name).Concat(["empty", "regular", "text", "year", "year-month", "year-month-day"]))
		{
			if (values.Bool(kPrefix + name))
				_ticked.Add(name);
		}
	}

	protected override bool Test(Person person, Tag tag)
	{
		GenDateRange date = tag.Date ?? new GenDateRange();
		string presence = date.IsEmpty ? "empty" : date.RangeType == GenDateRangeType.Text ? "text" : "regular";
		if (!Passes(["empty", "regular", "text"], presence))
			return false;
		if (!date.IsRegular)
			return true;
		string modifier = modifiers.FirstOrDefault(m => m.Type == date.RangeType).Name ?? "unmodified";
		if (date.RangeType == GenDateRangeType.From)
			modifier = "from-to";
		if (!Passes(modifiers.Select(m => m.Name), modifier))
			return false;
		string depth = date.Date1.Day != 0 ? "year-month-day" : date.Date1.Month != 0 ? "year-month" : "year";
		return Passes(["year", "year-month", "year-month-day"], depth);
	}

	private bool Passes(IEnumerable<string> group, string value) => !group.Any(_ticked.Contains) || _ticked.Contains(value);
}

/// <summary>
/// The person's age at the tag's date compared with a number of years.
/// </summary>
internal sealed class TermTagAge : TagTerm
{
	private readonly string _operator;
	private readonly int _years;

	public TermTagAge(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_operator = values.String("criteria.operator-numeric");
		_years = values.Int("criteria.count-years", values.Int("criteria.count-numeric"));
	}

	protected override bool Test(Person person, Tag tag)
	{
		int? age = Ages.Years(person.Birth?.Date, tag.Date);
		return age.HasValue && CompareNumber(_operator, age.Value, _years);
	}
}

/// <summary>
/// A text of the tag compared with the comparand: a name part, the note, the place, a place part
/// by name or number, or the tag's text (its value and memo).
/// </summary>
internal sealed class TermTagText : TagTerm
{
	public enum Kind { NamePart, Note, Place, PlacePart, PlacePartByNumber, Text }

	private readonly Kind _kind;
	private readonly string _part;
	private readonly int _placeIndex;
	private readonly TextPredicate _predicate;

	public TermTagText(PropertiesContext pc, XmlElement element, string prefix, Kind kind)
	{
		Values values = new(pc, element);
		_kind = kind;
		_part = kind == Kind.PlacePartByNumber || kind == Kind.Note ? values.String(prefix + ".part-number") : values.String(prefix + ".part");
		_placeIndex = values.Int(prefix + ".place", 1);
		_predicate = new TextPredicate(values.String(prefix + ".operator"), values.String(prefix + ".comparand"));
	}

	protected override bool Test(Person person, Tag tag)
	{
		Place? place = tag.Place?.GetPlaceByIndex(_placeIndex) ?? (_placeIndex <= 1 ? tag.Place : null);
		string text = _kind switch
		{
			Kind.NamePart => tag is TagName name ? name.Parts[_part] : string.Empty,
			Kind.Note => tag.Memo[_part.Length > 0 && _part != "0" ? _part : Tag.kMemoText],
			Kind.Place => place?.Format() ?? string.Empty,
			Kind.PlacePart or Kind.PlacePartByNumber => place?.Parts[_part] ?? string.Empty,
			_ => (tag.Memo[Tag.kMemoValue] + " " + tag.Memo[Tag.kMemoText]).Trim(),
		};
		return _predicate.Filter(text);
	}
}

/// <summary>
/// The person's place among the tag's principals or witnesses (criteria-tag-participant-index.type
/// and .index, from 1).
/// </summary>
internal sealed class TermParticipantIndex : TagTerm
{
	private readonly bool _witnesses;
	private readonly int _index;

	public TermParticipantIndex(PropertiesContext pc, XmlElement element)
	{
		Values values = new(pc, element);
		_witnesses = values.String("criteria-tag-participant-index.type").Trim().StartsWith("witness", StringComparison.OrdinalIgnoreCase);
		_index = values.Int("criteria-tag-participant-index.index", 1);
	}

	protected override bool Test(Person person, Tag tag)
	{
		List<Participant> list = tag.Participants.Where(p => p.IsPrincipal != _witnesses).ToList();
		int index = list.FindIndex(p => p.Person == person);
		return index >= 0 && index + 1 == _index;
	}
}

/// <summary>
/// Who takes part in the tag (criteria-tag-participants.type): single (one principal), shared
/// (more than one principal), witnessed (has witnesses).
/// </summary>
internal sealed class TermParticipants : TagTerm
{
	private readonly string _type;

	public TermParticipants(PropertiesContext pc, XmlElement element)
	{
		_type = new Values(pc, element).String("criteria-tag-participants.type").Trim().ToLowerInvariant();
	}

	protected override bool Test(Person person, Tag tag)
	{
		int principals = tag.Participants.Count(p => p.IsPrincipal);
		return _type switch
		{
			"single" => principals == 1,
			"shared" or "multiple" => principals > 1,
			"witnessed" => tag.Participants.Any(p => !p.IsPrincipal),
			_ => true,
		};
	}
}

/// <summary>
/// A tree of event, name or citation terms inside a person tree: the person has an event (name)
/// passing it; for citations, one of the tag's citations' tags passes.
/// </summary>
internal sealed class TermTree : CriteriaTerm
{
	public enum Kind { Events, Names, Citations }

	private readonly Kind _kind;
	private readonly TermAndOr _tree;

	public TermTree(PropertiesContext pc, XmlElement element, Kind kind)
	{
		_kind = kind;
		_tree = new TermAndOr(pc, element, true) { IsAnd = true };
	}

	protected override bool Test(Person person) => person.Tags.Any(t => Test(person, t));

	protected override bool Test(Person person, Tag tag) => _kind switch
	{
		Kind.Events => tag is TagEvent && _tree.Evaluate(person, tag),
		Kind.Names => tag is TagName && _tree.Evaluate(person, tag),
		_ => tag.Citations.Count > 0 && _tree.Evaluate(person, tag),
	};
}
