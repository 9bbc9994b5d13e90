using System.Globalization;

namespace CalnoVia.Genealogy;

/// <summary>
/// What kind of date a <see cref="GenDateRange"/> is. The number is the one in the modifier string keys
/// "strings-dates-modifiers.mNN": Exact (01) and Text (12) have no modifier words.
/// </summary>
public enum GenDateRangeType
{
	/// <summary>
	/// No date.
	/// </summary>
	None = 0,
	Exact = 1,
	Before = 2,
	Say = 3,
	Circa = 4,
	After = 5,
	BetweenAnd = 6,
	FromTo = 7,
	EitherOr = 8,
	About = 9,
	Calculated = 10,
	Estimated = 11,
	/// <summary>
	/// Only a phrase, no calendar date.
	/// </summary>
	Text = 12,
	/// <summary>
	/// A date with the phrase it was read from.
	/// </summary>
	Interpreted = 13,
	From = 14,
	To = 15,

	Unmodified = Exact,
}

/// <summary>
/// One calendar date of a <see cref="GenDateRange"/>; a part that is not known is 0.
/// </summary>
public sealed class GenDateValue : IComparable<GenDateValue>
{
	public static readonly GenDateValue Empty = new GenDateValue(0, 0, 0);

	public GenDateValue(int year, int month, int day, bool isBC = false, string dualYear = "")
	{
		Year = year;
		Month = month;
		Day = day;
		IsBC = isBC;
		DualYear = dualYear ?? string.Empty;
	}

	public int Year { get; }
	public int Month { get; }
	public int Day { get; }

	/// <summary>
	/// The year is before the common era.
	/// </summary>
	public bool IsBC { get; }

	/// <summary>
	/// A double-dated year as written ("1710/11"); Year is then the later (new style) year.
	/// </summary>
	public string DualYear { get; }

	public bool IsEmpty => Year == 0 && Month == 0 && Day == 0;

	/// <summary>
	/// The year as a signed number for ordering: negative before the common era.
	/// </summary>
	public int SignedYear => IsBC ? -Year : Year;

	public int CompareTo(GenDateValue? other)
	{
		if (other is null)
			return 1;
		int result = SignedYear.CompareTo(other.SignedYear);
		if (result == 0)
			result = Month.CompareTo(other.Month);
		if (result == 0)
			result = Day.CompareTo(other.Day);
		return result;
	}

	public override string ToString() => $"{Year:D4}-{Month:D2}-{Day:D2}{(IsBC ? " BC" : "")}";
}

/// <summary>
/// A genealogy date: an exact date, a date with a modifier (about, before, ...), a range or period of
/// two dates, or a phrase. Dates do not change once made.
/// </summary>
public sealed class GenDateRange : IComparable<GenDateRange>
{
	private static readonly string[] gedcomMonths = ["JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC"];

	/// <summary>
	/// An unassigned date.
	/// </summary>
	public GenDateRange()
	{
		RangeType = GenDateRangeType.None;
		Date1 = GenDateValue.Empty;
		Date2 = GenDateValue.Empty;
	}

	public GenDateRange(DateTime dateTime) : this(dateTime.Year, dateTime.Month, dateTime.Day)
	{
	}

	/// <summary>
	/// An exact date; 0 for a month or day that is not known.
	/// </summary>
	public GenDateRange(int year, int month, int day)
		: this(GenDateRangeType.Exact, new GenDateValue(year, month, day), null, string.Empty)
	{
	}

	public GenDateRange(GenDateRangeType rangeType, GenDateValue? date1, GenDateValue? date2, string? text)
	{
		RangeType = rangeType;
		Date1 = date1 ?? GenDateValue.Empty;
		Date2 = date2 ?? GenDateValue.Empty;
		Text = text ?? string.Empty;
	}

	public GenDateRangeType RangeType { get; }

	public GenDateValue Date1 { get; }

	/// <summary>
	/// The second date of a range or period (between-and, from-to, either-or).
	/// </summary>
	public GenDateValue Date2 { get; }

	/// <summary>
	/// The phrase of a text or interpreted date.
	/// </summary>
	public string Text { get; }

	/// <summary>
	/// The year of the first date (of the second for "to"), 0 when there is none.
	/// </summary>
	public int Year => Date1.Year != 0 ? Date1.Year : Date2.Year;

	public bool IsEmpty => RangeType == GenDateRangeType.None;

	/// <summary>
	/// A calendar date rather than a phrase or nothing.
	/// </summary>
	public bool IsRegular => RangeType != GenDateRangeType.None && RangeType != GenDateRangeType.Text && !(Date1.IsEmpty && Date2.IsEmpty);

	public bool HasSecondDate => RangeType is GenDateRangeType.BetweenAnd or GenDateRangeType.FromTo or GenDateRangeType.EitherOr;

	/// <summary>
	/// Orders dates by their first date (the second for "to"), then before-dates ahead of exact ones
	/// and after-dates behind them, then by the second date. Unassigned dates and phrases come first.
	/// </summary>
	public int CompareTo(GenDateRange? other)
	{
		if (other is null)
			return 1;
		bool regular = IsRegular, otherRegular = other.IsRegular;
		if (!regular || !otherRegular)
		{
			if (regular != otherRegular)
				return regular ? 1 : -1;
			return string.Compare(Text, other.Text, StringComparison.OrdinalIgnoreCase);
		}
		int result = SortKey.CompareTo(other.SortKey);
		if (result == 0)
			result = Date2.CompareTo(other.Date2);
		return result;
	}

	/// <summary>
	/// The first date with what is not known of an after-date taken as the end of the period
	/// ("after 1850" comes after every day of 1850), and before-dates ahead of exact ones.
	/// </summary>
	private (int Year, int Month, int Day, int Order) SortKey
	{
		get
		{
			GenDateValue value = SortValue;
			int order = SortOrder;
			if (order > 0)
				return (value.SignedYear, value.Month == 0 ? 13 : value.Month, value.Day == 0 ? 32 : value.Day, order);
			return (value.SignedYear, value.Month, value.Day, order);
		}
	}

	private GenDateValue SortValue => Date1.IsEmpty ? Date2 : Date1;

	private int SortOrder => RangeType switch
	{
		GenDateRangeType.Before or GenDateRangeType.To => -1,
		GenDateRangeType.After => 1,
		_ => 0,
	};

	/// <summary>
	/// The earlier of two dates, leaving out unassigned ones.
	/// </summary>
	public static GenDateRange MinNotUnassigned(GenDateRange? a, GenDateRange? b)
	{
		if (a == null || !a.IsRegular)
			return b ?? a ?? new GenDateRange();
		if (b == null || !b.IsRegular)
			return a;
		return b.CompareTo(a) < 0 ? b : a;
	}

	/// <summary>
	/// The date in the default format, English words.
	/// </summary>
	public string Format() => Format(GenDateFormat.Default);

	public string Format(GenDateFormat format) => Format(format, GenDateFormatInformation.English, GenDateFormatInformation.English);

	/// <summary>
	/// The date in the format, with the words of date1Information for the first date and the modifier,
	/// and of date2Information for the second date of a range.
	/// </summary>
	public string Format(GenDateFormat format, IGenDateFormatInformation date1Information, IGenDateFormatInformation date2Information)
	{
		date1Information ??= GenDateFormatInformation.English;
		date2Information ??= date1Information;
		switch (RangeType)
		{
			case GenDateRangeType.None:
				return string.Empty;
			case GenDateRangeType.Text:
				return Text;
		}
		if (format.HasModifier)
			return FormatWithKeywords(format, date1Information, date2Information);
		string first = format.FormatValue(Date1, date1Information);
		string second = HasSecondDate || RangeType == GenDateRangeType.To ? format.FormatValue(Date2, date2Information) : string.Empty;
		if (RangeType == GenDateRangeType.To && Date1.IsEmpty)
		{
			first = second;
			second = string.Empty;
		}
		string pattern = date1Information.GetModifier(RangeType);
		string text;
		if (string.IsNullOrEmpty(pattern))
			text = first;
		else if (pattern.Contains("{0}"))
			text = pattern.Replace("{0}", first).Replace("{1}", second);
		else
			text = pattern + " " + first;
		if (RangeType == GenDateRangeType.Interpreted && !string.IsNullOrEmpty(Text))
			text += " (" + Text + ")";
		return text.Trim();
	}

	/// <summary>
	/// The date with the modifier keywords GEDCOM uses, for a pattern with a run of A.
	/// </summary>
	private string FormatWithKeywords(GenDateFormat format, IGenDateFormatInformation date1Information, IGenDateFormatInformation date2Information)
	{
		(string first, string second) = RangeType switch
		{
			GenDateRangeType.Before => ("BEF", ""),
			GenDateRangeType.After => ("AFT", ""),
			GenDateRangeType.About or GenDateRangeType.Circa or GenDateRangeType.Say => ("ABT", ""),
			GenDateRangeType.Calculated => ("CAL", ""),
			GenDateRangeType.Estimated => ("EST", ""),
			GenDateRangeType.BetweenAnd => ("BET", "AND"),
			GenDateRangeType.EitherOr => ("BET", "OR"),
			GenDateRangeType.FromTo => ("FROM", "TO"),
			GenDateRangeType.From => ("FROM", ""),
			GenDateRangeType.To => ("TO", ""),
			GenDateRangeType.Interpreted => ("INT", ""),
			_ => ("", ""),
		};
		string text = format.FormatValue(Date1.IsEmpty ? Date2 : Date1, date1Information, first);
		if (second.Length > 0)
			text += " " + second + " " + format.FormatValue(Date2, date2Information, string.Empty).Trim();
		if (RangeType == GenDateRangeType.Interpreted && Text.Length > 0)
			text += " (" + Text + ")";
		return text.Trim();
	}

	/// <summary>
	/// Reads a GEDCOM date value: an exact or partial date, ABT/CAL/EST/BEF/AFT with a date,
	/// BET..AND, FROM..TO, FROM, TO, INT date (phrase), a phrase in parentheses, dual years (1710/11),
	/// B.C. and calendar escapes (@#DJULIAN@, not converted). What cannot be read becomes a text date.
	/// </summary>
	public static GenDateRange Parse(string? text)
	{
		if (string.IsNullOrWhiteSpace(text))
			return new GenDateRange();
		string value = text!.Trim();
		if (value.StartsWith("(") && value.EndsWith(")"))
			return new GenDateRange(GenDateRangeType.Text, null, null, value.Substring(1, value.Length - 2).Trim());

		string upper = value.ToUpperInvariant();
		string[] words = upper.Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries);
		string first = words[0];
		string rest = string.Join(" ", words.Skip(1));
		GenDateValue? d1, d2;
		switch (first)
		{
			case "ABT":
			case "ABT.":
				return Single(GenDateRangeType.About, rest, value);
			case "CAL":
				return Single(GenDateRangeType.Calculated, rest, value);
			case "EST":
				return Single(GenDateRangeType.Estimated, rest, value);
			case "BEF":
			case "BEF.":
				return Single(GenDateRangeType.Before, rest, value);
			case "AFT":
			case "AFT.":
				return Single(GenDateRangeType.After, rest, value);
			case "BET":
			{
				int and = Array.IndexOf(words, "AND");
				if (and > 1 && TryParseValue(string.Join(" ", words.Skip(1).Take(and - 1)), out d1)
					&& TryParseValue(string.Join(" ", words.Skip(and + 1)), out d2))
					return new GenDateRange(GenDateRangeType.BetweenAnd, d1, d2, null);
				return TextDate(value);
			}
			case "FROM":
			{
				int to = Array.IndexOf(words, "TO");
				if (to < 0)
					return Single(GenDateRangeType.From, rest, value);
				if (to > 1 && TryParseValue(string.Join(" ", words.Skip(1).Take(to - 1)), out d1)
					&& TryParseValue(string.Join(" ", words.Skip(to + 1)), out d2))
					return new GenDateRange(GenDateRangeType.FromTo, d1, d2, null);
				return TextDate(value);
			}
			case "TO":
				return Single(GenDateRangeType.To, rest, value);
			case "INT":
			{
				int open = value.IndexOf('(');
				string datePart = open > 0 ? value.Substring(3, open - 3) : value.Substring(3);
				string phrase = open > 0 ? value.Substring(open).Trim().TrimStart('(').TrimEnd(')').Trim() : string.Empty;
				if (TryParseValue(datePart.ToUpperInvariant(), out d1))
					return new GenDateRange(GenDateRangeType.Interpreted, d1, null, phrase);
				return TextDate(value);
			}
		}
		if (TryParseValue(upper, out d1))
			return new GenDateRange(GenDateRangeType.Exact, d1, null, null);
		return TextDate(value);
	}

	private static GenDateRange Single(GenDateRangeType type, string rest, string original)
	{
		if (TryParseValue(rest, out GenDateValue? value))
			return new GenDateRange(type, value, null, null);
		return TextDate(original);
	}

	private static GenDateRange TextDate(string text) => new GenDateRange(GenDateRangeType.Text, null, null, text);

	/// <summary>
	/// Reads "[day] [month] year[/yy] [B.C.]" in upper case, after any calendar escape.
	/// </summary>
	private static bool TryParseValue(string text, out GenDateValue? value)
	{
		value = null;
		text = text.Trim();
		if (text.StartsWith("@#"))
		{
			int end = text.IndexOf('@', 2);
			if (end < 0)
				return false;
			text = text.Substring(end + 1).Trim();
		}
		bool isBC = false;
		foreach (string era in new[] { "B.C.", "BC", "BCE", "(B.C.)" })
		{
			if (text.EndsWith(" " + era))
			{
				isBC = true;
				text = text.Substring(0, text.Length - era.Length).Trim();
				break;
			}
		}
		string[] parts = text.Split([' '], StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length is < 1 or > 3)
			return false;
		string yearText = parts[parts.Length - 1];
		string dual = string.Empty;
		int year;
		int slash = yearText.IndexOf('/');
		if (slash > 0)
		{
			if (!int.TryParse(yearText.Substring(0, slash), NumberStyles.None, CultureInfo.InvariantCulture, out year))
				return false;
			string after = yearText.Substring(slash + 1);
			if (!int.TryParse(after, NumberStyles.None, CultureInfo.InvariantCulture, out int next) || after.Length > 2)
				return false;
			dual = yearText;
			year += 1;
		}
		else if (!int.TryParse(yearText, NumberStyles.None, CultureInfo.InvariantCulture, out year))
		{
			return false;
		}
		int month = 0, day = 0;
		if (parts.Length >= 2)
		{
			month = Array.IndexOf(gedcomMonths, parts[parts.Length - 2]) + 1;
			if (month == 0)
				return false;
		}
		if (parts.Length == 3)
		{
			if (!int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out day) || day < 1 || day > 31)
				return false;
		}
		value = new GenDateValue(year, month, day, isBC, dual);
		return true;
	}

	public override string ToString() => Format();
}

/// <summary>
/// Dates used where there is none.
/// </summary>
public static class GenDate
{
	/// <summary>
	/// The date a missing birth sorts by: unassigned, so it sorts first.
	/// </summary>
	public static GenDateRange genDefaultDate = new GenDateRange();
}

/// <summary>
/// How exactly a <see cref="DateTimeDepth"/> is known.
/// </summary>
public enum DateDepth
{
	Empty = 0,
	Date,
	Time,
	Fraction,
}

/// <summary>
/// A time stamp (the last change of a record) and how much of it is known.
/// </summary>
public sealed class DateTimeDepth
{
	public DateTimeDepth()
	{
	}

	public DateTimeDepth(DateTime dateTime, DateDepth depth)
	{
		DateTime = dateTime;
		Depth = depth;
	}

	public DateTime DateTime { get; set; }

	public DateDepth Depth { get; set; }
}
