using System.Globalization;
using System.Text;

namespace CalnoVia.Genealogy;

/// <summary>
/// The words a date is written with: month and day names, modifiers and the era.
/// </summary>
public interface IGenDateFormatInformation
{
	/// <summary>
	/// The full name of month 1 to 12.
	/// </summary>
	string GetMonthName(int month);

	/// <summary>
	/// The short name of month 1 to 12.
	/// </summary>
	string GetMonthAbbreviation(int month);

	/// <summary>
	/// The name of a day of the week (0 Sunday).
	/// </summary>
	string GetDayName(DayOfWeek day);

	/// <summary>
	/// The modifier of a date kind: a word put before the date ("abt."), or a pattern where {0} is the
	/// first date and {1} the second ("bet. {0} and {1}"). Empty for exact and text dates.
	/// </summary>
	string GetModifier(GenDateRangeType rangeType);

	/// <summary>
	/// Words put before a date that starts with a day, a month, or a year ("on", "in", "in").
	/// </summary>
	string BeforeDay { get; }
	string BeforeMonth { get; }
	string BeforeYear { get; }

	/// <summary>
	/// Written after a year before the common era ("BC").
	/// </summary>
	string BeforeCommonEra { get; }

	/// <summary>
	/// The labels of a lifespan's birth, death and marriage ("b.", "d.", "m.").
	/// </summary>
	string LifespanBirth { get; }
	string LifespanDeath { get; }
	string Marriage { get; }
}

/// <summary>
/// Date words held in arrays; <see cref="English"/> is used where no words are given.
/// </summary>
public class GenDateFormatInformation : IGenDateFormatInformation
{
	public static readonly GenDateFormatInformation English = new GenDateFormatInformation();

	public GenDateFormatInformation()
	{
		MonthNames = CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12).ToArray();
		MonthAbbreviations = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames.Take(12).ToArray();
		DayNames = CultureInfo.InvariantCulture.DateTimeFormat.DayNames.ToArray();
		Modifiers = new string[16];
		Modifiers[(int)GenDateRangeType.Before] = "bef.";
		Modifiers[(int)GenDateRangeType.Say] = "say";
		Modifiers[(int)GenDateRangeType.Circa] = "circa";
		Modifiers[(int)GenDateRangeType.After] = "aft.";
		Modifiers[(int)GenDateRangeType.BetweenAnd] = "bet. {0} and {1}";
		Modifiers[(int)GenDateRangeType.FromTo] = "from {0} to {1}";
		Modifiers[(int)GenDateRangeType.EitherOr] = "{0} or {1}";
		Modifiers[(int)GenDateRangeType.About] = "abt.";
		Modifiers[(int)GenDateRangeType.Calculated] = "cal.";
		Modifiers[(int)GenDateRangeType.Estimated] = "est.";
		Modifiers[(int)GenDateRangeType.Interpreted] = "{0}";
		Modifiers[(int)GenDateRangeType.From] = "from";
		Modifiers[(int)GenDateRangeType.To] = "to";
	}

	/// <summary>
	/// Twelve month names, January first.
	/// </summary>
	public string[] MonthNames { get; set; }

	public string[] MonthAbbreviations { get; set; }

	/// <summary>
	/// Seven day names, Sunday first.
	/// </summary>
	public string[] DayNames { get; set; }

	/// <summary>
	/// Modifiers by the number of the <see cref="GenDateRangeType"/>.
	/// </summary>
	public string[] Modifiers { get; set; }

	public string BeforeDay { get; set; } = "on";
	public string BeforeMonth { get; set; } = "in";
	public string BeforeYear { get; set; } = "in";
	public string BeforeCommonEra { get; set; } = "BC";
	public string LifespanBirth { get; set; } = "b.";
	public string LifespanDeath { get; set; } = "d.";
	public string Marriage { get; set; } = "m.";

	public string GetMonthName(int month) => month >= 1 && month <= MonthNames.Length ? MonthNames[month - 1] : string.Empty;

	public string GetMonthAbbreviation(int month) => month >= 1 && month <= MonthAbbreviations.Length ? MonthAbbreviations[month - 1] : string.Empty;

	public string GetDayName(DayOfWeek day) => (int)day < DayNames.Length ? DayNames[(int)day] : string.Empty;

	public string GetModifier(GenDateRangeType rangeType) => (int)rangeType < Modifiers.Length ? Modifiers[(int)rangeType] ?? string.Empty : string.Empty;
}

/// <summary>
/// A date pattern: d or dd the day, M or MM the month number, MMM the short and MMMM the full month
/// name, yyy the year and yyyy the year in four digits (yy two), dddd the day of the week; a run of
/// A is the date's modifier as GEDCOM writes it (ABT, BEF, AFT, CAL, EST, BET .. AND, FROM .. TO,
/// INT), and a pattern with it writes the whole date that way; a run of a ("aaa yyy") is the
/// modifier in the site's words, which leads the date as it does where the pattern has none.
/// Anything else is written as it stands. A part that the date lacks is left out with the text that leads to it.
/// </summary>
public sealed class GenDateFormat
{
	public const string kDefaultPattern = "d MMM yyy";

	public static readonly GenDateFormat Default = new GenDateFormat(kDefaultPattern);

	private readonly List<(char Field, int Count, string Literal)> _items = new();

	public GenDateFormat(string format)
	{
		Pattern = string.IsNullOrEmpty(format) ? kDefaultPattern : format;
		int i = 0;
		StringBuilder literal = new();
		while (i < Pattern.Length)
		{
			char c = Pattern[i];
			if (c is 'd' or 'M' or 'y' or 'A' or 'a')
			{
				int count = 1;
				while (i + count < Pattern.Length && Pattern[i + count] == c)
					count++;
				_items.Add((c, count, literal.ToString()));
				literal.Clear();
				i += count;
			}
			else
			{
				literal.Append(c);
				i++;
			}
		}
		Trailing = literal.ToString();
	}

	public string Pattern { get; }

	/// <summary>
	/// The pattern writes the modifier itself (it has a run of A).
	/// </summary>
	public bool HasModifier => _items.Any(i => i.Field == 'A');

	private string Trailing { get; }

	/// <summary>
	/// One calendar date in this pattern.
	/// </summary>
	public string FormatValue(GenDateValue value, IGenDateFormatInformation information) => FormatValue(value, information, string.Empty);

	/// <summary>
	/// One calendar date in this pattern, with the modifier keyword for a run of A.
	/// </summary>
	public string FormatValue(GenDateValue value, IGenDateFormatInformation information, string modifier)
	{
		if (value.IsEmpty)
			return string.Empty;
		StringBuilder sb = new();
		bool written = false;
		for (int index = 0; index < _items.Count; index++)
		{
			(char field, int count, string literal) = _items[index];
			string text = field switch
			{
				'd' when count >= 3 => value.Day != 0 && value.Month != 0 && !value.IsBC && value.Year > 0
					? information.GetDayName(new DateTime(value.Year, value.Month, Math.Min(value.Day, DateTime.DaysInMonth(value.Year, value.Month))).DayOfWeek) : string.Empty,
				'd' => value.Day == 0 ? string.Empty : value.Day.ToString(count == 2 ? "D2" : "D", CultureInfo.InvariantCulture),
				'M' => value.Month == 0 ? string.Empty : count switch
				{
					1 => value.Month.ToString(CultureInfo.InvariantCulture),
					2 => value.Month.ToString("D2", CultureInfo.InvariantCulture),
					3 => information.GetMonthAbbreviation(value.Month),
					_ => information.GetMonthName(value.Month),
				},
				'y' => FormatYear(value, count, information),
				_ => modifier,
			};
			if (string.IsNullOrEmpty(text))
				continue;
			// The text leading to a part is written after an earlier part, or when it starts the pattern.
			if (written || index == 0)
				sb.Append(literal);
			sb.Append(text);
			written = true;
		}
		if (written)
			sb.Append(Trailing);
		return sb.ToString().Trim();
	}

	private static string FormatYear(GenDateValue value, int count, IGenDateFormatInformation information)
	{
		if (value.Year == 0)
			return string.Empty;
		string year = !string.IsNullOrEmpty(value.DualYear) ? value.DualYear
			: count == 2 ? (value.Year % 100).ToString("D2", CultureInfo.InvariantCulture)
			: count >= 4 ? value.Year.ToString("D4", CultureInfo.InvariantCulture)
			: value.Year.ToString(CultureInfo.InvariantCulture);
		if (value.IsBC)
			year += " " + information.BeforeCommonEra;
		return year;
	}

	public override string ToString() => Pattern;
}

/// <summary>
/// A lifespan pattern such as "b. birth, d. death" or "(birth - death)": the words birth, death and
/// marriage are replaced by the formatted dates of those events. Text that leads to a missing date
/// and holds letters (a label) is left out; with no date at all the lifespan is empty.
/// </summary>
public sealed class GenLifespanFormat
{
	private static readonly string[] kTokens = ["birth", "marriage", "death"];

	private readonly GenDateFormat _dateFormat;
	private readonly IGenDateFormatInformation _date1Information;
	private readonly IGenDateFormatInformation _date2Information;

	public GenLifespanFormat(string pattern, GenDateFormat dateFormat, IGenDateFormatInformation date1Information, IGenDateFormatInformation date2Information)
	{
		Pattern = pattern ?? string.Empty;
		_dateFormat = dateFormat;
		_date1Information = date1Information;
		_date2Information = date2Information;
	}

	public string Pattern { get; }

	public string Format(TagEvent? birth, TagEvent? death) => Format(birth, null, death);

	public string Format(TagEvent? birth, TagEvent? marriage, TagEvent? death)
	{
		StringBuilder sb = new();
		Format(sb, birth, marriage, death);
		return sb.ToString();
	}

	public void Format(StringBuilder sb, TagEvent? birth, TagEvent? death) => Format(sb, birth, null, death);

	public void Format(StringBuilder sb, TagEvent? birth, TagEvent? marriage, TagEvent? death)
	{
		string Date(TagEvent? tag) => tag?.Date == null ? string.Empty : tag.Date.Format(_dateFormat, _date1Information, _date2Information);
		Dictionary<string, string> dates = new()
		{
			["birth"] = Date(birth),
			["marriage"] = Date(marriage),
			["death"] = Date(death),
		};
		if (dates.Values.All(string.IsNullOrEmpty))
			return;

		StringBuilder result = new();
		int i = 0;
		int literalStart = 0;
		while (i < Pattern.Length)
		{
			string? token = kTokens.FirstOrDefault(t => string.CompareOrdinal(Pattern, i, t, 0, t.Length) == 0);
			if (token == null)
			{
				i++;
				continue;
			}
			string literal = Pattern.Substring(literalStart, i - literalStart);
			string date = dates[token];
			if (!string.IsNullOrEmpty(date))
			{
				result.Append(literal).Append(date);
			}
			else if (!literal.Any(char.IsLetter))
			{
				result.Append(literal);
			}
			i += token.Length;
			literalStart = i;
		}
		result.Append(Pattern.Substring(literalStart));
		sb.Append(result.ToString().Trim().Trim(',').Trim());
	}
}

/// <summary>
/// The date format and date words pages are written with.
/// </summary>
public interface IDateFormatterContext
{
	GenDateFormat GenDateFormat { get; }
	IGenDateFormatInformation Date1FormatInformation { get; }
	IGenDateFormatInformation Date2FormatInformation { get; }
}

public sealed class DateFormatterContext : IDateFormatterContext
{
	public DateFormatterContext(GenDateFormat genDateFormat, IGenDateFormatInformation date1FormatInformation, IGenDateFormatInformation date2FormatInformation)
	{
		GenDateFormat = genDateFormat;
		Date1FormatInformation = date1FormatInformation;
		Date2FormatInformation = date2FormatInformation;
	}

	public GenDateFormat GenDateFormat { get; }
	public IGenDateFormatInformation Date1FormatInformation { get; }
	public IGenDateFormatInformation Date2FormatInformation { get; }

	public string Format(GenDateRange date) => date.Format(GenDateFormat, Date1FormatInformation, Date2FormatInformation);
}
