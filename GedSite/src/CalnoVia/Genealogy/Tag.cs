using System.Text;
using CalnoVia.Utility;

namespace CalnoVia.Genealogy;

/// <summary>
/// A name or an event, with the people who take part in it.
/// </summary>
public abstract class Tag : IHasExhibits
{
	/// <summary>
	/// The memo part that holds the tag's description or note text.
	/// </summary>
	public const string kMemoText = "Text";

	/// <summary>
	/// The memo part that holds an event's value (an occupation's "Farmer").
	/// </summary>
	public const string kMemoValue = "Value";

	protected Tag(GenTagType tagType)
	{
		TagType = tagType;
	}

	/// <summary>
	/// The tag's number in the data file (0 when it has none).
	/// </summary>
	public int ID { get; set; }

	public GenTagType TagType { get; set; }

	public Participants Participants { get; set; } = new();

	public GenDateRange Date { get; set; } = new GenDateRange();

	/// <summary>
	/// The date the tag sorts by: the data file's sort date, else its date.
	/// </summary>
	public GenDateRange SortDate { get; set; } = new GenDateRange();

	/// <summary>
	/// The tag's place, the first of a chain when the tag has more than one.
	/// </summary>
	public Place? Place { get; set; }

	/// <summary>
	/// The memo split into named parts: "Text" holds the description or note, "Value" an event's value.
	/// </summary>
	public NamedParts Memo { get; set; } = new NamedParts();

	public Citations Citations { get; } = new();

	public List<Exhibit> Exhibits { get; } = new();

	/// <summary>
	/// True for a pseudo-tag that only carries a heading (a heading tag type).
	/// </summary>
	public bool IsHeadingTag() => TagType.Group == TagGroup.Heading;

	public override string ToString() => $"{TagType.Name} {Date.Format()}";
}

/// <summary>
/// An event or fact: birth, marriage, occupation, ...
/// </summary>
public sealed class TagEvent : Tag
{
	public TagEvent(GenTagType tagType) : base(tagType)
	{
	}

	/// <summary>
	/// The family the event belongs to, for a family event.
	/// </summary>
	public Family? Family { get; set; }
}

/// <summary>
/// A name of a person, in named parts (Title, Given, Nickname, PreSurname, Surname, Suffix, Other, _type).
/// </summary>
public sealed class TagName : Tag
{
	public const string kTitle = "Title";
	public const string kGiven = "Given";
	public const string kNickname = "Nickname";
	public const string kPreSurname = "PreSurname";
	public const string kSurname = "Surname";
	public const string kSuffix = "Suffix";
	public const string kOther = "Other";
	public const string kType = "_type";

	public TagName(GenTagType tagType, Person person) : base(tagType)
	{
		Person = person;
	}

	/// <summary>
	/// The person the name belongs to.
	/// </summary>
	public Person Person { get; }

	public NamedParts Parts { get; set; } = new NamedParts();

	/// <summary>
	/// The name is marked excluded in the data file and is not shown.
	/// </summary>
	public bool Excluded { get; set; }

	public string Surname => Parts[kSurname] ?? string.Empty;

	public string Given => Parts[kGiven] ?? string.Empty;

	/// <summary>
	/// Put between a name and its suffix: ", " or " " (names.suffix-delimiter).
	/// </summary>
	public static string DelimiterForSuffix { get; set; } = " ";

	/// <summary>
	/// The formatter used when none is given.
	/// </summary>
	public static IPartsFormat StandardFormatter { get; set; } = new FormatNameStandard();

	public string Format() => Format(null, PartsFormatType.Normal);

	public string Format(IPartsFormat? format) => Format(format, PartsFormatType.Normal);

	public string Format(IPartsFormat? format, PartsFormatType type) => (format ?? StandardFormatter).Format(Parts, type);

	/// <summary>
	/// The letter a surname is indexed under: its first letter (after any leading punctuation) in upper
	/// case, or the given character for an empty surname.
	/// </summary>
	public static char SurnameIndexCharacter(string surname, char missingSurnameCharacter)
	{
		if (!string.IsNullOrEmpty(surname))
		{
			foreach (char c in surname)
			{
				if (char.IsLetterOrDigit(c))
				{
					string normalized = c.ToString().Normalize(NormalizationForm.FormD);
					return char.ToUpperInvariant(normalized[0]);
				}
			}
		}
		return missingSurnameCharacter;
	}

	public override string ToString() => Format();
}
