/*
 * Builds the genealogy Database from parsed GEDCOM records. Convert clears the Database, indexes
 * every record by its cross-reference, and first creates empty repositories, sources, people and
 * families with numbered IDs, so a pointer can be followed whatever order the records come in. It
 * then fills repositories and sources, then people, then families, then sets primary parents and
 * finishes each person by marking primary events and sorting tags. Lines under a person or family
 * become tags through ConvertEvent and AddDetails, which share the converters for places, notes,
 * citations, media and witnesses. Instance dictionaries cache places, tag types and pointed-to
 * media so that repeated references reuse one object, and counters number tags and exhibits across
 * the run.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using CalnoVia.Genealogy;
using CalnoVia.Utility;

namespace GedSite.Gedcom;

/// <summary>
/// Fills the <see cref="Database"/> from the records of a GEDCOM 5.5.1 file: people with their
/// names, events and attributes, families with parents and children, places, sources, repositories,
/// citations, notes and media objects, and witnesses (ASSO and _SHAR) with their roles.
/// </summary>
public sealed class GedcomConverter
{
	/// <summary>
	/// The display name and group of a standard GEDCOM tag, as looked up in knownTags.
	/// </summary>
	private sealed class TagTypeInfo
	{
		public TagTypeInfo(string name, TagGroup group)
		{
			Name = name;
			Group = group;
		}

		public string Name { get; }
		public TagGroup Group { get; }
	}

	/// <summary>
	/// Standard event and attribute tags with their names and groups. A tag missing here gets a
	/// name built in GetTagType and the Misc group; EVEN and FACT lines that carry a TYPE are named
	/// by that TYPE instead of by this table.
	/// </summary>
	private static readonly Dictionary<string, TagTypeInfo> knownTags = new()
	{
		["BIRT"] = new("Birth", TagGroup.Birth),
		["CHR"] = new("Christening", TagGroup.Baptism),
		["BAPM"] = new("Baptism", TagGroup.Baptism),
		["BLES"] = new("Blessing", TagGroup.Baptism),
		["ADOP"] = new("Adoption", TagGroup.Misc),
		["DEAT"] = new("Death", TagGroup.Death),
		["BURI"] = new("Burial", TagGroup.Burial),
		["CREM"] = new("Cremation", TagGroup.Burial),
		["PROB"] = new("Probate", TagGroup.Misc),
		["WILL"] = new("Will", TagGroup.Misc),
		["MARR"] = new("Marriage", TagGroup.Marriage),
		["MARB"] = new("Marriage Banns", TagGroup.Marriage),
		["MARC"] = new("Marriage Contract", TagGroup.Marriage),
		["MARL"] = new("Marriage License", TagGroup.Marriage),
		["MARS"] = new("Marriage Settlement", TagGroup.Marriage),
		["ENGA"] = new("Engagement", TagGroup.Marriage),
		["DIV"] = new("Divorce", TagGroup.Divorce),
		["DIVF"] = new("Divorce Filed", TagGroup.Divorce),
		["ANUL"] = new("Annulment", TagGroup.Divorce),
		["CENS"] = new("Census", TagGroup.Misc),
		["RESI"] = new("Residence", TagGroup.Misc),
		["EMIG"] = new("Emigration", TagGroup.Misc),
		["IMMI"] = new("Immigration", TagGroup.Misc),
		["NATU"] = new("Naturalization", TagGroup.Misc),
		["GRAD"] = new("Graduation", TagGroup.OccupationAndEducation),
		["RETI"] = new("Retirement", TagGroup.OccupationAndEducation),
		["OCCU"] = new("Occupation", TagGroup.OccupationAndEducation),
		["EDUC"] = new("Education", TagGroup.OccupationAndEducation),
		["CONF"] = new("Confirmation", TagGroup.Misc),
		["FCOM"] = new("First Communion", TagGroup.Misc),
		["ORDN"] = new("Ordination", TagGroup.Misc),
		["BARM"] = new("Bar Mitzvah", TagGroup.Misc),
		["BASM"] = new("Bas Mitzvah", TagGroup.Misc),
		["RELI"] = new("Religion", TagGroup.Fact),
		["NATI"] = new("Nationality", TagGroup.Fact),
		["CAST"] = new("Caste", TagGroup.Fact),
		["DSCR"] = new("Description", TagGroup.Fact),
		["PROP"] = new("Property", TagGroup.Fact),
		["TITL"] = new("Title", TagGroup.Fact),
		["SSN"] = new("Social Security Number", TagGroup.Fact),
		["IDNO"] = new("Identification Number", TagGroup.Fact),
		["NCHI"] = new("Number of Children", TagGroup.Fact),
		["NMR"] = new("Number of Marriages", TagGroup.Fact),
		["FACT"] = new("Fact", TagGroup.Fact),
		["EVEN"] = new("Event", TagGroup.Misc),
		["NOTE"] = new("Note", TagGroup.Misc),
	};

	/// <summary>
	/// Person lines handled on their own; any other line with a date, place or value is an event.
	/// </summary>
	private static readonly HashSet<string> personStructureTags = new()
	{
		"NAME", "SEX", "FAMC", "FAMS", "CHAN", "OBJE", "SOUR", "ASSO", "RIN", "RFN", "AFN", "REFN", "SUBM", "ALIA", "ANCI", "DESI", "_UID", "UID", "_FLGS", "_LIVING",
	};

	/// <summary>
	/// Family lines that are never turned into family events; NCHI is listed here, so at family
	/// level it is not a tag, while under a person it is a Fact.
	/// </summary>
	private static readonly HashSet<string> familyStructureTags = new()
	{
		"HUSB", "WIFE", "CHIL", "CHAN", "OBJE", "SOUR", "RIN", "REFN", "SUBM", "_UID", "UID", "NCHI", "_STAT",
	};

	private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

	/// <summary>
	/// Every record that has a cross-reference, keyed by it; used to follow NOTE, OBJE and _SRCT
	/// pointers. A later record with the same cross-reference replaces the earlier one.
	/// </summary>
	private readonly Dictionary<string, GedcomLine> _records = new();
	private readonly Dictionary<string, Person> _people = new();
	private readonly Dictionary<string, Family> _families = new();
	private readonly Dictionary<string, Source> _sources = new();
	private readonly Dictionary<string, Repository> _repositories = new();
	private readonly Dictionary<string, Exhibit> _exhibits = new();
	/// <summary>
	/// Places keyed by their tidied text with ordinal comparison, so two spellings that differ only
	/// in case become two places.
	/// </summary>
	private readonly Dictionary<string, Place> _places = new(StringComparer.Ordinal);
	/// <summary>
	/// Tag types keyed as "TAG|Name", so one GEDCOM tag with different TYPE values yields one type
	/// per name.
	/// </summary>
	private readonly Dictionary<string, GenTagType> _tagTypes = new();
	private readonly string _filePath;
	/// <summary>
	/// Both counters run across the whole conversion: tag IDs are shared by names and events of
	/// every person and family, and exhibit IDs by every created media object.
	/// </summary>
	private int _nextExhibitID = 1;
	private int _nextTagID = 1;

	public GedcomConverter(string filePath)
	{
		_filePath = filePath;
	}

	/// <summary>
	/// Raised with a percentage (0 to 100) while people and families are converted; see
	/// ReportProgress for when.
	/// </summary>
	public event ProgressChangedEventHandler? ProgressChanged;

	/// <summary>
	/// The program named in the header (HEAD.SOUR), as Database.SourceApplication takes it.
	/// </summary>
	public string SourceApplication { get; private set; } = string.Empty;

	/// <summary>
	/// Replaces the contents of the Database with the records.
	/// </summary>
	public void Convert(List<GedcomLine> records)
	{
		// The Database is cleared before anything is added, so a conversion replaces rather than
		// merges.
		Database.Clear();
		Database.FilePath = _filePath;

		// Records without a cross-reference, such as HEAD and TRLR, cannot be pointed to and are
		// left out of the index.
		foreach (GedcomLine record in records)
		{
			if (record.XRef != null)
				_records[record.XRef] = record;
		}

		GedcomLine? head = records.FirstOrDefault(r => r.Tag == "HEAD");
		SourceApplication = GetSourceApplication(head);
		Database.SourceApplication = SourceApplication;

		// The name type is made before any person so that every name tag, including the empty one
		// given to an unnamed person, shares it.
		AddTagType("NAME", "Name", TagGroup.Name);

		// Records are made first so that pointers can be followed in any order.
		List<GedcomLine> individuals = records.Where(r => r.Tag == "INDI" && r.XRef != null).ToList();
		List<GedcomLine> families = records.Where(r => r.Tag == "FAM" && r.XRef != null).ToList();
		// Repositories are created before sources, and people before families, but only as empty
		// shells here; the conversions below rely on these maps being complete, for example
		// AddWitness and ConvertFamily look people up in _people.
		foreach ((string xref, int id) in AssignIDs(records.Where(r => r.Tag == "REPO")))
		{
			Repository repository = new Repository(id);
			_repositories[xref] = repository;
		}
		// Unlike repositories, sources are also added to Database.Sources here, so a source exists
		// in the Database even if its record later fills no parts.
		foreach ((string xref, int id) in AssignIDs(records.Where(r => r.Tag == "SOUR")))
		{
			Source source = new Source(id);
			_sources[xref] = source;
			Database.Sources.Add(source);
		}
		foreach ((string xref, int id) in AssignIDs(individuals))
		{
			Person person = new Person(id);
			_people[xref] = person;
			Database.People.Add(person);
		}
		foreach ((string xref, int id) in AssignIDs(families))
		{
			Family family = new Family(id);
			_families[xref] = family;
			Database.Families.Add(family);
		}

		// A source template's key is its NAME, else its cross-reference; the _SRCT case in
		// ConvertSource uses the same Pick so a source's type matches this key.
		foreach (GedcomLine record in records.Where(r => r.Tag == "_SRCT" && r.XRef != null))
		{
			string name = Pick(record.ChildValue("NAME"), record.XRef!);
			Database.SourceTemplates[name] = new SourceTemplate(name,
				Pick(record.ChildValue("_FOOT"), record.ChildValue("FOOT")),
				Pick(record.ChildValue("_SHRT"), record.ChildValue("SHRT")),
				Pick(record.ChildValue("_BIBL"), record.ChildValue("BIBL")));
		}
		// Repositories are filled before sources because ConvertSource links each source to its
		// repository through _repositories.
		foreach (GedcomLine record in records.Where(r => r.Tag == "REPO" && r.XRef != null))
			ConvertRepository(record, _repositories[record.XRef!]);
		foreach (GedcomLine record in records.Where(r => r.Tag == "SOUR" && r.XRef != null))
			ConvertSource(record, _sources[record.XRef!]);

		// Progress counts people and families together, e.g. 300 people and 100 families give a
		// total of 400.
		int total = individuals.Count + families.Count;
		int done = 0;
		foreach (GedcomLine record in individuals)
		{
			ConvertPerson(record, _people[record.XRef!]);
			ReportProgress(++done, total);
		}
		foreach (GedcomLine record in families)
		{
			ConvertFamily(record, _families[record.XRef!]);
			ReportProgress(++done, total);
		}
		// This runs after all families are converted, because it looks up each child's Participant
		// in the family and reads the labels that ConvertFamily set from _FREL and _MREL.
		foreach (GedcomLine record in individuals)
			SetPrimaryParents(record, _people[record.XRef!]);
		// Finishing waits until families are done, since family events are added to each parent's
		// tags during ConvertFamily and must be sorted with the person's own events.
		foreach (Person person in Database.People)
			FinishPerson(person);

		// Database.Complete is called once, after every record has been converted and linked.
		Database.Complete();
		log.Info("{0}: {1} people, {2} families, {3} sources, {4} places, {5} exhibits, from {6}",
			Path.GetFileName(_filePath), Database.People.Count, Database.Families.Count, Database.Sources.Count,
			Database.Places.Count, Database.Exhibits.Count, string.IsNullOrEmpty(SourceApplication) ? "an unnamed program" : SourceApplication);
	}

	private void ReportProgress(int done, int total)
	{
		// Fires at every 50th record and at the last one; e.g. record 50 of 120 reports 50 * 100 /
		// 120 = 41, record 120 reports 100. With a total of zero nothing is raised.
		if (ProgressChanged != null && total > 0 && (done % 50 == 0 || done == total))
			ProgressChanged(this, new ProgressChangedEventArgs(done * 100 / total, null));
	}

	/// <summary>
	/// Program names as the rest of the program knows them; others keep the header's NAME, else its SOUR.
	/// </summary>
	private static string GetSourceApplication(GedcomLine? head)
	{
		GedcomLine? sour = head?.Child("SOUR");
		if (sour == null)
			return string.Empty;
		string id = sour.Value.Trim();
		string name = sour.ChildValue("NAME").Trim();
		// The header's SOUR value and its NAME are searched together in upper case, so a match in
		// either one picks the known program name.
		string both = (id + " " + name).ToUpperInvariant();
		if (both.Contains("FAMILY_HISTORIAN") || both.Contains("FAMILY HISTORIAN") || both.Contains("FAMILYHISTORIAN"))
			return "Family Historian";
		if (both.Contains("ROOTSMAGIC"))
			return "RootsMagic";
		// Both words must appear, so a header holding only "TMG" falls through to the NAME, else
		// SOUR value.
		if (both.Contains("TMG") && both.Contains("MASTER GENEALOGIST"))
			return "TMG Project";
		return name.Length > 0 ? name : id;
	}

	/// <summary>
	/// IDs from the digits of the cross-references (@I12@ is 12); records without digits, or whose
	/// number is taken, get numbers after the highest.
	/// </summary>
	private static List<(string XRef, int ID)> AssignIDs(IEnumerable<GedcomLine> records)
	{
		// Numbers come from all digits in the cross-reference; fewer than nine digits keeps the
		// parse within int range. Example: @I12@, @I5@, @I12A@ and @X@ give 12 and 5 at once,
		// while @I12A@ (12 is taken) and @X@ (no digits) wait and get 13 and 14.
		List<(string, int)> result = new();
		HashSet<int> used = new();
		List<string> later = new();
		foreach (GedcomLine record in records)
		{
			if (record.XRef == null)
				continue;
			string digits = new string(record.XRef.Where(char.IsDigit).ToArray());
			if (digits.Length > 0 && digits.Length < 9 && int.TryParse(digits, out int id) && id > 0 && used.Add(id))
				result.Add((record.XRef, id));
			else
				later.Add(record.XRef);
		}
		// Starting after the highest number taken means a waiting record never collides with a
		// parsed one.
		int next = used.Count > 0 ? used.Max() + 1 : 1;
		foreach (string xref in later)
			result.Add((xref, next++));
		return result;
	}

	private GenTagType AddTagType(string gedcomTag, string name, TagGroup group)
	{
		// A type already present in Database.TagTypes under the same name is reused rather than
		// created; either way it is cached under the tag-and-name key so later lines skip the
		// lookup.
		string key = gedcomTag + "|" + name;
		if (_tagTypes.TryGetValue(key, out GenTagType? existing))
			return existing;
		// GEDCOM carries no role sentences, so the types have no roles and tags are written with
		// the default sentence.
		GenTagType tagType = Database.TagTypes.GetTagTypeByName(name) ?? new GenTagType(name, group, name) { SourceTag = gedcomTag };
		Database.TagTypes.Add(tagType);
		_tagTypes[key] = tagType;
		return tagType;
	}

	/// <summary>
	/// The tag type of an event line: a known tag, or a custom tag named by its TYPE or by the tag
	/// without its underscore; FACT and EVEN take the name of their TYPE.
	/// </summary>
	private GenTagType GetTagType(GedcomLine line)
	{
		// TYPE is read once and used for both EVEN/FACT and underscore tags; other tags ignore it
		// for naming.
		string type = line.ChildValue("TYPE").Trim();
		// Example: "1 EVEN" with "2 TYPE military service" becomes the Misc type "Military
		// service"; the same under FACT goes to the Fact group.
		if (line.Tag is "EVEN" or "FACT" && type.Length > 0)
			return AddTagType(line.Tag, ToTitle(type), line.Tag == "FACT" ? TagGroup.Fact : TagGroup.Misc);
		if (knownTags.TryGetValue(line.Tag, out TagTypeInfo? info))
			return AddTagType(line.Tag, info.Name, info.Group);
		// Examples: "_MILT" with TYPE "army" gives "Army"; "_MILT" without TYPE gives "Milt"; an
		// unknown tag without underscore, such as "XYZ", gives "Xyz" even when it has a TYPE.
		string name = type.Length > 0 && line.Tag.StartsWith("_") ? ToTitle(type) : ToTitle(line.Tag.TrimStart('_').ToLowerInvariant());
		return AddTagType(line.Tag, name, TagGroup.Misc);
	}

	/// <summary>
	/// Only the first character is raised; the rest keeps its case, so "military SERVICE" stays
	/// "Military SERVICE".
	/// </summary>
	private static string ToTitle(string text) => text.Length == 0 ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);

	#region People

	private void ConvertPerson(GedcomLine record, Person person)
	{
		string sex = record.ChildValue("SEX").Trim().ToUpperInvariant();
		// Any SEX value other than M or F, including none, becomes '?', which ConvertFamily treats
		// as an unknown-gender parent.
		person.Gender = sex is "M" or "F" ? sex[0] : '?';

		// The first NAME line is the primary name and becomes person.Name; later NAME lines are
		// added as non-primary name tags.
		bool first = true;
		foreach (GedcomLine nameLine in record.ChildrenOf("NAME"))
		{
			TagName name = ConvertName(nameLine, person, first);
			if (first)
				person.Name = name;
			first = false;
		}
		// A person with no NAME line still gets a primary name tag with empty parts, so
		// person.Name is never left null here.
		if (person.Name == null)
		{
			TagName name = new TagName(AddTagType("NAME", "Name", TagGroup.Name), person) { ID = _nextTagID++ };
			name.Participants.Add(new Participant(person, ParticipantCode.Principal, true, null) { Name = name });
			person.Name = name;
		}

		// A single pass over the children in file order; NAME, SEX, FAMC and FAMS are handled
		// elsewhere, and other structure lines are skipped in the default case.
		foreach (GedcomLine line in record.Children)
		{
			switch (line.Tag)
			{
				case "NAME":
				case "SEX":
				case "FAMC":
				case "FAMS":
					break;
				case "CHAN":
					person.ChangeDate = GetChangeDate(line);
					break;
				case "OBJE":
					AddExhibit(line, person);
					break;
				case "SOUR":
					break;
				case "_LIVING":
					person.LivingFlag = IsYes(line.Value);
					break;
				case "_FLGS":
					// Each flag under _FLGS becomes an attribute named by its tag without the
					// underscore; e.g. "2 _PRIVATE" with no value gives Attributes["Private"] =
					// "Y".
					foreach (GedcomLine flag in line.Children)
						person.Attributes[ToTitle(flag.Tag.TrimStart('_').ToLowerInvariant())] = flag.Value.Length > 0 ? flag.Value : "Y";
					break;
				default:
					if (personStructureTags.Contains(line.Tag))
						break;
					// An empty NOTE line with no children carries nothing and would make an empty
					// Note event.
					if (line.Tag == "NOTE" && line.Value.Length == 0 && line.Children.Count == 0)
						break;
					TagEvent tagEvent = ConvertEvent(line, person, null);
					// Facts and custom underscore tags with a value are also copied to the
					// person's attributes under the type's name, e.g. "1 OCCU" is not a fact and
					// is not copied, but "1 RELI Catholic" sets Attributes["Religion"].
					if (tagEvent.TagType.Group == TagGroup.Fact || line.Tag.StartsWith("_"))
					{
						string value = tagEvent.Memo[Tag.kMemoValue];
						if (value.Length > 0)
							person.Attributes[tagEvent.TagType.Name] = value;
					}
					break;
			}
		}
	}

	/// <summary>
	/// An empty value counts as yes, so a bare "_LIVING" or "_PRIM" line means true.
	/// </summary>
	private static bool IsYes(string value) => value.Trim().Length == 0 || value.Trim().ToUpperInvariant() is "Y" or "YES" or "1" or "TRUE";

	private TagName ConvertName(GedcomLine line, Person person, bool isPrimary)
	{
		TagName name = new TagName(AddTagType("NAME", "Name", TagGroup.Name), person) { ID = _nextTagID++ };
		string value = line.Value;
		string given = value, surname = string.Empty, suffix = string.Empty;
		// The slashes mark the surname. Examples: "John /Smith/, Jr." gives given "John", surname
		// "Smith", suffix "Jr."; "John /Smith" (no closing slash) gives surname "Smith" and no
		// suffix; "Mary" without a slash is all given name.
		int slash = value.IndexOf('/');
		if (slash >= 0)
		{
			int end = value.IndexOf('/', slash + 1);
			given = value.Substring(0, slash).Trim();
			surname = end > slash ? value.Substring(slash + 1, end - slash - 1).Trim() : value.Substring(slash + 1).Trim();
			suffix = end > slash ? value.Substring(end + 1).Trim().TrimStart(',').Trim() : string.Empty;
		}
		// GIVN, SURN and NSFX win over the parts cut from the value; NPFX, NICK and SPFX come only
		// from their own lines.
		NamedParts parts = name.Parts;
		parts[TagName.kTitle] = line.ChildValue("NPFX");
		parts[TagName.kGiven] = Pick(line.ChildValue("GIVN"), given.Trim());
		parts[TagName.kNickname] = line.ChildValue("NICK");
		parts[TagName.kPreSurname] = line.ChildValue("SPFX");
		parts[TagName.kSurname] = Pick(line.ChildValue("SURN"), surname);
		parts[TagName.kSuffix] = Pick(line.ChildValue("NSFX"), suffix);
		string type = Pick(line.ChildValue("TYPE"), line.ChildValue("_TYPE"));
		if (type.Length > 0)
			parts[TagName.kType] = type;
		// A surname prefix written inside the slashes stays part of the surname unless SPFX says otherwise.
		string preSurname = parts[TagName.kPreSurname];
		// Example: SPFX "van" with surname "van Dijk" leaves surname "Dijk"; the comparison
		// ignores case and needs a space after the prefix.
		if (preSurname.Length > 0 && parts[TagName.kSurname].StartsWith(preSurname + " ", StringComparison.OrdinalIgnoreCase))
			parts[TagName.kSurname] = parts[TagName.kSurname].Substring(preSurname.Length + 1);

		name.Participants.Add(new Participant(person, ParticipantCode.Principal, isPrimary, null) { Name = name });
		AddDetails(line, name);
		person.Tags.Add(name);
		return name;
	}

	/// <summary>
	/// Both results are trimmed; when both are blank the result is the empty string.
	/// </summary>
	private static string Pick(string preferred, string other) => preferred.Trim().Length > 0 ? preferred.Trim() : other.Trim();

	/// <summary>
	/// An event (or attribute) of a person, or of a family when family is given.
	/// </summary>
	private TagEvent ConvertEvent(GedcomLine line, Person? person, Family? family)
	{
		GenTagType tagType = GetTagType(line);
		TagEvent tagEvent = new TagEvent(tagType) { ID = _nextTagID++, Family = family };
		string value = line.Value.Trim();
		// A NOTE line's text goes to the memo text, following a pointer to a NOTE record when it
		// is one.
		if (line.Tag == "NOTE")
		{
			tagEvent.Memo[Tag.kMemoText] = ResolveNote(line);
		}
		else if (value.Length > 0 && !value.Equals("Y", StringComparison.OrdinalIgnoreCase))
		{
			// A value of "Y" is not stored, since it only says the event happened; a pointer value
			// is stored as empty rather than as the cross-reference.
			tagEvent.Memo[Tag.kMemoValue] = line.IsPointer ? string.Empty : value;
		}
		if (line.Tag != "NOTE")
		{
			string type = line.ChildValue("TYPE").Trim();
			// EVEN and FACT already used their TYPE as the type name, so only other tags keep TYPE
			// in the memo.
			if (type.Length > 0 && line.Tag is not ("EVEN" or "FACT"))
				tagEvent.Memo["Type"] = type;
		}

		// Participants are added before AddDetails so that an _SENT line under the event reaches
		// these principals. For a family event every parent already added by ConvertFamily becomes
		// a principal.
		if (family != null)
		{
			foreach (Participant parent in family.Participants.Where(p => p.IsParent))
				tagEvent.Participants.Add(new Participant(parent.Person, ParticipantCode.Principal, true, null));
		}
		else if (person != null)
		{
			tagEvent.Participants.Add(new Participant(person, ParticipantCode.Principal, true, null));
		}

		AddDetails(line, tagEvent);

		// The Contains check keeps a tag from being listed twice on a person who is both principal
		// and witness, as AddWitness also adds the tag to the witness.
		foreach (Participant participant in tagEvent.Participants)
		{
			if (!participant.Person.Tags.Contains(tagEvent))
				participant.Person.Tags.Add(tagEvent);
		}
		return tagEvent;
	}

	/// <summary>
	/// What tags share: date, place, notes, citations, media, witnesses.
	/// </summary>
	private void AddDetails(GedcomLine line, Tag tag)
	{
		List<string> notes = new();
		// Children are read in order, so for a repeated DATE or PLAC the last one wins, while NOTE
		// lines and citations accumulate.
		foreach (GedcomLine child in line.Children)
		{
			switch (child.Tag)
			{
				case "DATE":
					tag.Date = GenDateRange.Parse(child.Value);
					break;
				case "_SDATE":
				case "SDATE":
					tag.SortDate = GenDateRange.Parse(child.Value);
					break;
				case "PLAC":
					tag.Place = GetPlace(child);
					break;
				case "NOTE":
					// A NOTE line's own text is already in its memo via ConvertEvent, so NOTE
					// children under a NOTE line are not added.
					if (line.Tag != "NOTE")
						notes.Add(ResolveNote(child));
					break;
				case "SOUR":
					tag.Citations.Add(ConvertCitation(child));
					break;
				case "OBJE":
					AddExhibit(child, tag);
					break;
				case "ASSO":
				case "_SHAR":
					AddWitness(child, tag);
					break;
				case "AGE":
				case "CAUS":
				case "AGNC":
					tag.Memo[ToTitle(child.Tag.ToLowerInvariant())] = child.Value;
					break;
				case "ADDR":
					tag.Memo["Address"] = child.Value;
					break;
				case "_SENT":
					// The tag's own sentence for its principals.
					foreach (Participant principal in tag.Participants.Where(p => p.IsPrincipal))
						principal.Sentence = child.Value;
					break;
			}
		}
		// Notes are joined by line breaks after any text already in the memo; e.g. memo "A" plus
		// notes "B" and "C" gives "A\nB\nC".
		if (notes.Count > 0)
		{
			string text = string.Join("\n", notes);
			string existing = tag.Memo[Tag.kMemoText];
			tag.Memo[Tag.kMemoText] = existing.Length > 0 ? existing + "\n" + text : text;
		}
		// Without _SDATE or SDATE the tag sorts by its DATE, which FinishPerson uses to order
		// events.
		if (tag.SortDate.IsEmpty)
			tag.SortDate = tag.Date;
	}

	/// <summary>
	/// A witness of the tag from ASSO (RELA) or _SHAR (ROLE), with its own sentence (_SENT) when there is one.
	/// </summary>
	private void AddWitness(GedcomLine line, Tag tag)
	{
		// A witness that points to no known person is dropped along with its role, sentence and
		// citations.
		if (!_people.TryGetValue(line.Value.Trim(), out Person? witness))
			return;
		// RELA wins over ROLE; with neither the default witness role is used.
		string roleName = Pick(line.ChildValue("RELA"), line.ChildValue("ROLE"));
		if (roleName.Length == 0)
			roleName = Participant.kRoleWitness;
		Participant participant = new Participant(witness, ParticipantCode.Witness, false, roleName)
		{
			Sentence = line.ChildValue("_SENT"),
		};
		tag.Participants.Add(participant);
		if (!witness.Tags.Contains(tag))
			witness.Tags.Add(tag);
		// Citations under the witness link are added to the tag itself, not to the witness's
		// participant.
		foreach (GedcomLine source in line.ChildrenOf("SOUR"))
			tag.Citations.Add(ConvertCitation(source));
	}

	private static DateTimeDepth GetChangeDate(GedcomLine chan)
	{
		GenDateRange date = GenDateRange.Parse(chan.ChildValue("DATE"));
		// A date that is not regular, such as a range or an unparsed phrase, yields an empty
		// change date.
		if (!date.IsRegular)
			return new DateTimeDepth();
		GenDateValue d = date.Date1;
		// Any part below 1 is raised to 1 so DateTime accepts it; a year below 1 becomes year 1.
		DateTime dateTime = new DateTime(Math.Max(1, d.Year), Math.Max(1, d.Month), Math.Max(1, d.Day));
		DateDepth depth = DateDepth.Date;
		string time = chan.Child("DATE")?.ChildValue("TIME") ?? string.Empty;
		// Example: TIME "14:30:05" gives depth Time, "14:30:05.25" gives depth Fraction; a TIME
		// that does not parse leaves the date at midnight with depth Date.
		if (TimeSpan.TryParse(time.Trim(), CultureInfo.InvariantCulture, out TimeSpan span))
		{
			dateTime += span;
			depth = time.Contains('.') ? DateDepth.Fraction : DateDepth.Time;
		}
		return new DateTimeDepth(dateTime, depth);
	}

	/// <summary>
	/// Parents by FAMC; the first family is primary unless a link says _PRIMARY Y (or PEDI birth comes later).
	/// </summary>
	private void SetPrimaryParents(GedcomLine record, Person person)
	{
		// Links to families that were not converted are ignored, so they neither count as primary
		// nor get labels.
		List<GedcomLine> links = record.ChildrenOf("FAMC").Where(l => _families.ContainsKey(l.Value.Trim())).ToList();
		// The Child check is needed because IsYes takes an empty value as yes, and a missing
		// _PRIMARY reads as empty; only a link with an actual _PRIMARY line can win, else the
		// first link is primary.
		GedcomLine? primary = links.FirstOrDefault(l => IsYes(l.ChildValue("_PRIMARY")) && l.Child("_PRIMARY") != null) ?? links.FirstOrDefault();
		foreach (GedcomLine link in links)
		{
			Family family = _families[link.Value.Trim()];
			Participant? participant = family.Participants.Get(person);
			if (participant == null)
				continue;
			// PEDI, lowercased, fills the father and mother labels only when _FREL or _MREL left
			// them empty.
			string pedi = link.ChildValue("PEDI").Trim().ToLowerInvariant();
			if (pedi.Length > 0)
			{
				if (participant.LabelFather.Length == 0)
					participant.LabelFather = pedi;
				if (participant.LabelMother.Length == 0)
					participant.LabelMother = pedi;
			}
			participant.IsPrimary = ReferenceEquals(link, primary);
			if (participant.IsPrimary)
			{
				// The family's own Father and Mother are used first; otherwise the first parent of
				// matching gender, which stays null when none matches.
				person.Father = family.Father ?? family.Parents.FirstOrDefault(p => p.Gender == 'M');
				person.Mother = family.Mother ?? family.Parents.FirstOrDefault(p => p.Gender == 'F');
			}
		}
	}

	private static void FinishPerson(Person person)
	{
		// The first event of each type is the person's primary one (their primary birth, ...).
		HashSet<GenTagType> seen = new();
		foreach (Tag tag in person.Tags)
		{
			Participant? participant = tag.Participants.Get(person);
			if (tag is not TagEvent tagEvent || participant?.IsPrincipal != true)
				continue;
			// Only principal events count; the first tag of each type gets IsPrimary true and any
			// later one false, e.g. two BIRT tags make the first the primary birth.
			participant.IsPrimary = seen.Add(tag.TagType);
			switch (tag.TagType.SourceTag)
			{
				case "BIRT":
					person.Birth ??= tagEvent;
					break;
				case "DEAT":
					person.Death ??= tagEvent;
					break;
				case "BURI":
				case "CREM":
					person.Burial ??= tagEvent;
					break;
			}
		}
		// The tags of a person: names first, then the events by date (undated ones after the names).
		List<Tag> names = person.Tags.Where(t => t is TagName).ToList();
		List<Tag> events = person.Tags.Where(t => t is not TagName).ToList();
		// The sort is stable: events with equal sort dates keep their file order through the index
		// tiebreak.
		List<Tag> sorted = events.Select((t, i) => (t, i)).OrderBy(x => x.t.SortDate, Comparer<GenDateRange>.Default).ThenBy(x => x.i).Select(x => x.t).ToList();
		person.Tags.Clear();
		person.Tags.AddRange(names);
		person.Tags.AddRange(sorted);
	}

	#endregion

	#region Families

	private void ConvertFamily(GedcomLine record, Family family)
	{
		// A HUSB or WIFE pointing to no known person, or to someone already in the family, is
		// skipped.
		foreach (GedcomLine line in record.Children.Where(c => c.Tag is "HUSB" or "WIFE"))
		{
			if (!_people.TryGetValue(line.Value.Trim(), out Person? parent) || family.Participants.Get(parent) != null)
				continue;
			ParticipantCode code = line.Tag == "HUSB" ? ParticipantCode.Father : ParticipantCode.Mother;
			// An unknown gender gives a general parent; a gender that contradicts the line, such
			// as a man under WIFE, gets the code chosen by gender.
			if (parent.Gender == '?')
				code = ParticipantCode.Parent;
			else if (parent.Gender == 'M' && code == ParticipantCode.Mother || parent.Gender == 'F' && code == ParticipantCode.Father)
				code = Participant.CodeByGenderForParent(parent);
			family.Participants.Add(new Participant(parent, code, true, null));
			parent.Families.Add(family);
		}
		// Children are added after parents, and their relation labels come from _FREL and _MREL,
		// e.g. "Adoptive" becomes "adopted".
		foreach (GedcomLine line in record.ChildrenOf("CHIL"))
		{
			if (!_people.TryGetValue(line.Value.Trim(), out Person? child) || family.Participants.Get(child) != null)
				continue;
			Participant participant = new Participant(child, ParticipantCode.Child, false, null)
			{
				LabelFather = GetRelation(line.ChildValue("_FREL")),
				LabelMother = GetRelation(line.ChildValue("_MREL")),
			};
			family.Participants.Add(participant);
			child.Families.Add(family);
		}
		foreach (GedcomLine line in record.Children)
		{
			// Parents and children are added before this loop, so ConvertEvent can make every
			// parent a principal of each family event.
			if (familyStructureTags.Contains(line.Tag) || line.Tag == "NOTE" && line.Value.Length == 0)
				continue;
			if (line.Tag == "OBJE")
				continue;
			TagEvent tagEvent = ConvertEvent(line, null, family);
			family.Tags.Add(tagEvent);
			// Only the first MARR becomes the family's marriage; banns, contracts and other
			// Marriage-group tags do not.
			if (tagEvent.TagType.Group == TagGroup.Marriage && tagEvent.TagType.SourceTag == "MARR")
				family.Marriage ??= tagEvent;
		}
		// Family media are linked after the events, in their own pass.
		foreach (GedcomLine line in record.ChildrenOf("OBJE"))
			AddExhibit(line, family);
	}

	/// <summary>
	/// A child's relation to a parent as the relation strings name them: birth, adopted, foster, step, ...
	/// </summary>
	private static string GetRelation(string value)
	{
		string relation = value.Trim().ToLowerInvariant();
		// Values are lowercased first, so "Natural" and "NATURAL" both give "birth"; unknown
		// values pass through lowercased.
		return relation switch
		{
			"natural" or "biological" => "birth",
			"adoptive" => "adopted",
			"sealed" => "sealing",
			"stepchild" or "step-child" => "step",
			_ => relation,
		};
	}

	#endregion

	#region Places, notes, sources

	private Place GetPlace(GedcomLine line)
	{
		// The parts keep their places (", Flanders, , Belgium" has an empty first and third part);
		// only the spaces are tidied.
		string text = string.Join(",", line.Value.Split(',').Select(p => string.Join(" ", p.Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries)))).Trim();
		// The tidied text drops spaces around commas too, e.g. "Ghent,  East  Flanders , Belgium"
		// becomes "Ghent,East Flanders,Belgium", and places are shared by that text.
		if (!_places.TryGetValue(text, out Place? place))
		{
			// A new place is numbered by the count so far plus one, so IDs run 1, 2, 3 in order of
			// first use.
			place = new Place(_places.Count + 1);
			place.SetText(text);
			_places[text] = place;
			Database.Places.Add(place);
		}
		GedcomLine? map = line.Child("MAP");
		// Coordinates are taken only when the place has none yet, so the first MAP that parses
		// wins for all later uses of the place.
		if (map != null && !place.HasLatLong
			&& GeoCoordinate.TryParseCoordinate(map.ChildValue("LATI"), out double latitude)
			&& GeoCoordinate.TryParseCoordinate(map.ChildValue("LONG"), out double longitude))
		{
			place.SetLatLong(latitude, longitude);
		}
		string note = string.Join("\n", line.ChildrenOf("NOTE").Select(ResolveNote));
		// Likewise the first non-empty note is kept and later notes on the same place are ignored.
		if (note.Length > 0 && place.Parts[Place.kNote].Length == 0)
			place.Parts[Place.kNote] = note;
		foreach (GedcomLine obje in line.ChildrenOf("OBJE"))
			AddExhibit(obje, place);
		return place;
	}

	/// <summary>
	/// The text of a NOTE line, following a pointer to a NOTE record.
	/// </summary>
	private string ResolveNote(GedcomLine line)
	{
		string value = line.Value.Trim();
		// A pointer to an unknown NOTE record gives an empty string; a text note keeps its value
		// untrimmed.
		if (line.IsPointer)
			return _records.TryGetValue(value, out GedcomLine? note) ? note.Value : string.Empty;
		return line.Value;
	}

	private void ConvertRepository(GedcomLine record, Repository repository)
	{
		NamedParts parts = repository.Parts;
		// A repeated line overwrites the earlier part, so the last NAME or ADDR wins.
		foreach (GedcomLine line in record.Children)
		{
			switch (line.Tag)
			{
				case "NAME": parts["Name"] = line.Value; break;
				case "ADDR": parts["Address"] = JoinAddress(line); break;
				case "NOTE": parts["Note"] = ResolveNote(line); break;
				case "WWW": parts["Url"] = line.Value; break;
				case "EMAIL": parts["Email"] = line.Value; break;
				case "PHON": parts["Phone"] = line.Value; break;
			}
		}
	}

	private static string JoinAddress(GedcomLine addr)
	{
		// A one-line ADDR value wins; otherwise the non-empty address parts are joined in this
		// order, e.g. CITY "Ghent" and CTRY "Belgium" give "Ghent, Belgium".
		if (addr.Value.Length > 0)
			return addr.Value;
		return string.Join(", ", new[] { "ADR1", "ADR2", "ADR3", "CITY", "STAE", "POST", "CTRY" }.Select(addr.ChildValue).Where(v => v.Length > 0));
	}

	private void ConvertSource(GedcomLine record, Source source)
	{
		NamedParts parts = source.Parts;
		foreach (GedcomLine line in record.Children)
		{
			switch (line.Tag)
			{
				case "TITL": parts["Title"] = line.Value; break;
				case "AUTH": parts["Author"] = line.Value; break;
				case "PUBL": parts["Publication"] = line.Value; break;
				case "ABBR": parts["Abbreviation"] = line.Value; break;
				case "TEXT": parts["Text"] = line.Value; break;
				// Notes accumulate with line breaks, while the other named parts keep only their
				// last value.
				case "NOTE": parts["Note"] = Join(parts["Note"], ResolveNote(line)); break;
				case "REPO":
					// An unknown repository pointer leaves the source's repository as it was, but
					// a CALN under it is still stored.
					if (_repositories.TryGetValue(line.Value.Trim(), out Repository? repository))
						source.Repository = repository;
					if (line.ChildValue("CALN").Length > 0)
						parts["CallNumber"] = line.ChildValue("CALN");
					break;
				case "OBJE": AddExhibit(line, source); break;
				case "_TYPE":
				case "TYPE":
					source.SourceType = line.Value.Length > 0 ? line.Value : line.ChildValue("NAME");
					break;
				// A pointer to a template record gives the same name Convert used as the
				// SourceTemplates key; a text value is used as it stands.
				case "_SRCT":
					// A pointer to a source template record names the source's template.
					source.SourceType = line.IsPointer && _records.TryGetValue(line.Value.Trim(), out GedcomLine? template)
						? Pick(template.ChildValue("NAME"), template.XRef!) : line.Value;
					break;
				// The type comes from TID, else the line's value, else NAME; each FIELD with a
				// NAME becomes a part of that name.
				case "_TMPLT":
					// The template's fields: FIELD with NAME and VALUE.
					source.SourceType = Pick(line.ChildValue("TID"), Pick(line.Value, line.ChildValue("NAME")));
					foreach (GedcomLine field in line.ChildrenOf("FIELD"))
					{
						string name = field.ChildValue("NAME").Trim();
						if (name.Length > 0)
							parts[name] = field.ChildValue("VALUE");
					}
					break;
				case "DATA":
					// With several EVEN lines under DATA, each overwrites the last, so the last
					// one's value, date and place remain.
					foreach (GedcomLine even in line.ChildrenOf("EVEN"))
					{
						parts["Events"] = even.Value;
						parts["Date"] = even.ChildValue("DATE");
						parts["Place"] = even.ChildValue("PLAC");
					}
					parts["Agency"] = line.ChildValue("AGNC");
					break;
				default:
					// Any other valued, non-pointer line becomes a part named by its tag, e.g.
					// "_MEDI Book" sets parts["Medi"].
					if (line.Value.Length > 0 && !line.IsPointer)
						parts[ToTitle(line.Tag.TrimStart('_').ToLowerInvariant())] = line.Value;
					break;
			}
		}
	}

	/// <summary>
	/// Joins two texts with a line break, skipping either one when it is empty.
	/// </summary>
	private static string Join(string a, string b) => a.Length == 0 ? b : b.Length == 0 ? a : a + "\n" + b;

	/// <summary>
	/// A citation: SOUR @S1@ with PAGE, DATA (DATE, TEXT), QUAY, NOTE and media; or a source
	/// written in place (SOUR text), which has no source record.
	/// </summary>
	private Citation ConvertCitation(GedcomLine line)
	{
		// A pointer to an unknown source gives a citation with a null source, like a source
		// written in place.
		Source? source = line.IsPointer && _sources.TryGetValue(line.Value.Trim(), out Source? s) ? s : null;
		Citation citation = new Citation(source);
		NamedParts parts = citation.Parts;
		// A source written in place keeps its text as the citation's Text, to which TEXT lines are
		// then appended.
		if (!line.IsPointer)
			parts["Text"] = line.Value;
		foreach (GedcomLine child in line.Children)
		{
			switch (child.Tag)
			{
				case "PAGE": parts["Page"] = child.Value; break;
				case "QUAY": parts["Quality"] = child.Value; break;
				case "NOTE": parts["Note"] = Join(parts["Note"], ResolveNote(child)); break;
				case "TEXT": parts["Text"] = Join(parts["Text"], child.Value); break;
				case "OBJE": AddExhibit(child, citation); break;
				case "EVEN": parts["Event"] = child.Value; break;
				case "DATA":
					parts["Date"] = child.ChildValue("DATE");
					foreach (GedcomLine text in child.ChildrenOf("TEXT"))
						parts["Text"] = Join(parts["Text"], text.Value);
					break;
				default:
					if (child.Value.Length > 0 && !child.IsPointer)
						parts[ToTitle(child.Tag.TrimStart('_').ToLowerInvariant())] = child.Value;
					break;
			}
		}
		return citation;
	}

	#endregion

	#region Media

	/// <summary>
	/// Links a media object (a pointer to an OBJE record, or one written in place) to its referer.
	/// A link's _PRIM says whether it is the primary picture; _AREA (x1,y1,x2,y2) crops it.
	/// </summary>
	private void AddExhibit(GedcomLine line, IHasExhibits referer)
	{
		Exhibit? exhibit;
		// Pointed-to objects are created once and cached by cross-reference, so every referer
		// shares one Exhibit; a pointer to no record adds nothing.
		if (line.IsPointer)
		{
			string xref = line.Value.Trim();
			if (!_exhibits.TryGetValue(xref, out exhibit))
			{
				if (!_records.TryGetValue(xref, out GedcomLine? record))
					return;
				exhibit = CreateExhibit(record);
				_exhibits[xref] = exhibit;
			}
		}
		else
		{
			// An object written in place is created anew for each line and belongs to this referer
			// only.
			exhibit = CreateExhibit(line);
		}

		GedcomLine? prim = line.Child("_PRIM") ?? line.Child("_PRIMARY");
		GedcomLine? area = line.Child("_AREA");
		if (prim != null || area != null)
		{
			// The link's own marks make it a copy of the object for this referer.
			if (line.IsPointer)
				exhibit = exhibit.ShallowCopy();
			// After the copy the marks are set on the object ShallowCopy returned, not on the
			// cached one in _exhibits that other referers link to.
			if (prim != null)
				exhibit.IsPrimary = IsYes(prim.Value);
			if (area != null && exhibit is ImageExhibit image && TryParseArea(area.Value, out Rectangle rectangle))
				image.CropArea = rectangle;
		}
		// The referer is added last, to the copy when the link had its own marks.
		exhibit.AddReferer(referer);
	}

	private Exhibit CreateExhibit(GedcomLine record)
	{
		GedcomLine? file = record.Child("FILE");
		string path = file?.Value.Trim() ?? string.Empty;
		// FORM under FILE wins over the record's FORM; it is lowercased without a leading dot, so
		// ".JPG" becomes "jpg".
		string form = Pick(file?.ChildValue("FORM") ?? string.Empty, record.ChildValue("FORM")).ToLowerInvariant().TrimStart('.');
		string title = Pick(file?.ChildValue("TITL") ?? string.Empty, record.ChildValue("TITL"));
		// Web addresses are kept as URLs; only local paths are resolved against the GEDCOM file's
		// folder.
		bool isUrl = path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
		string fullPath = path.Length == 0 || isUrl ? path : GetFullPath(path);

		// The kind comes from the file name without a web address's query ("<id>.jpg?client=Trees"),
		// else from FORM; an object with neither file nor FORM is text.
		string name = isUrl ? path.Split('?', '#')[0] : path;
		// FORM is used only when the name has no extension, e.g. path "scan01" with FORM "jpg" is
		// typed from ".jpg", while "scan01.pdf" with FORM "jpg" is typed from the file name.
		ExhibitType type = name.Length == 0 && form.Length == 0 ? ExhibitType.Text : Exhibit.GetTypeFromFileName(form.Length > 0 && Path.GetExtension(name).Length == 0 ? "." + form : name);
		Exhibit exhibit = type == ExhibitType.Image ? new ImageExhibit(_nextExhibitID++) { RawFilePath = fullPath } : new Exhibit(_nextExhibitID++, type);
		exhibit.Title = title;
		exhibit.Format = form;
		if (isUrl)
			exhibit.Url = path;
		else
			exhibit.FilePath = fullPath;
		// Only an object with neither a file nor a non-text kind is internal text.
		exhibit.IsExternal = type != ExhibitType.Text || path.Length > 0;
		string note = string.Join("\n", record.ChildrenOf("NOTE").Select(ResolveNote));
		// Notes from the record's NOTE lines fill both the raw and the shown note.
		if (note.Length > 0)
		{
			exhibit.RawNote = note;
			exhibit.Note = note;
		}
		// Only when no note was set does BLOB supply the text, because ??= leaves a set note
		// alone.
		if (path.Length == 0)
		{
			// An object with no file is text held in the file (a BLOB or a note).
			exhibit.RawNote ??= record.ChildValue("BLOB");
			exhibit.Note ??= exhibit.RawNote;
		}
		if (record.Child("_PRIM") is GedcomLine prim)
			exhibit.IsPrimary = IsYes(prim.Value);
		if (exhibit is ImageExhibit image && record.Child("_AREA") is GedcomLine area && TryParseArea(area.Value, out Rectangle rectangle))
			image.CropArea = rectangle;
		// Each valued underscore line is kept as an attribute without its underscore, e.g. "_OID
		// 123" gives Attributes["OID"], which the next step reads.
		foreach (GedcomLine child in record.Children.Where(c => c.Tag.StartsWith("_") && c.Value.Length > 0))
		{
			exhibit.Attributes[child.Tag.TrimStart('_')] = child.Value;
		}
		// Ancestry's object ID and the file kind name the media kept on line.
		if (exhibit.Attributes.TryGetValue("OID", out string? oid))
		{
			exhibit.Attributes["RemoteId"] = oid;
			exhibit.Attributes["RemoteType"] = form.Length > 0 ? form : Path.GetExtension(name).TrimStart('.');
		}
		if (exhibit is ImageExhibit shortTitled)
			shortTitled.ShortTitle = record.ChildValue("_STITL");
		// Every created object is added to the Database, including each one written in place.
		Database.Exhibits.Add(exhibit);
		return exhibit;
	}

	/// <summary>
	/// A file path of the GEDCOM file: absolute as it stands, relative to the GEDCOM file's folder otherwise.
	/// </summary>
	private string GetFullPath(string path)
	{
		// Both slash kinds become the platform's separator, so a path written on another system
		// still resolves.
		string normalized = path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
		// A drive-letter path such as "C:\photos\a.jpg" counts as absolute even where IsPathRooted
		// does not see it so.
		if (Path.IsPathRooted(normalized) || (normalized.Length > 1 && normalized[1] == ':'))
			return normalized;
		// Example: GEDCOM file "/data/tree.ged" and path "media\a.jpg" give "/data/media/a.jpg" on
		// a system using "/".
		string folder = Path.GetDirectoryName(Path.GetFullPath(_filePath)) ?? string.Empty;
		return Path.Combine(folder, normalized);
	}

	/// <summary>
	/// "{x1,y1,x2,y2}" (Family Historian's _AREA) as a rectangle.
	/// </summary>
	private static bool TryParseArea(string value, out Rectangle rectangle)
	{
		rectangle = Rectangle.Empty;
		// Braces are removed and commas and spaces both split, so "{10, 20, 110, 220}" gives four
		// numbers.
		string[] numbers = value.Trim().Trim('{', '}').Split([',', ' '], StringSplitOptions.RemoveEmptyEntries);
		if (numbers.Length != 4)
			return false;
		int[] n = new int[4];
		for (int i = 0; i < 4; i++)
		{
			if (!int.TryParse(numbers[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out n[i]))
				return false;
		}
		// A box with no width or height, or with corners reversed, is rejected.
		if (n[2] <= n[0] || n[3] <= n[1])
			return false;
		// The corners become position and size, e.g. {10,20,110,220} gives x 10, y 20, width 100,
		// height 200.
		rectangle = new Rectangle(n[0], n[1], n[2] - n[0], n[3] - n[1]);
		return true;
	}

	#endregion
}
