using System.Text;
using CalnoVia.Utility;

namespace CalnoVia.Genealogy;

/// <summary>
/// Base of the name formatters: the string forms go through the StringBuilder form.
/// </summary>
public abstract class NameFormatBase : IPartsFormat
{
	protected const string kSpace = " ";

	public abstract string Name { get; }

	public string Format(INamedParts parts) => Format(new StringBuilder(64), parts, PartsFormatType.Normal).ToString();

	public string Format(INamedParts parts, PartsFormatType formatType) => Format(new StringBuilder(64), parts, formatType).ToString();

	public StringBuilder Format(StringBuilder sb, INamedParts parts) => Format(sb, parts, PartsFormatType.Normal);

	public abstract StringBuilder Format(StringBuilder sb, INamedParts parts, PartsFormatType formatType);

	protected static string Part(INamedParts parts, string name) => parts[name] ?? string.Empty;

	/// <summary>
	/// Appends the part after a space when something is written already; nothing for an empty part.
	/// </summary>
	protected static void Append(StringBuilder sb, int start, string part, string separator = kSpace)
	{
		if (string.IsNullOrEmpty(part))
			return;
		if (sb.Length > start)
			sb.Append(separator);
		sb.Append(part);
	}
}

/// <summary>
/// Names as they are read: Title Given ("Nickname") PreSurname Surname, Suffix (Other).
/// Inner leaves out title, nickname, suffix and other; Closed leaves out the nickname and other;
/// SurnameFirst writes "PreSurname Surname, Title Given Suffix".
/// </summary>
public class FormatNameStandard : NameFormatBase
{
	public override string Name => "Standard";

	/// <summary>
	/// Given names after the first are written as initials.
	/// </summary>
	public bool UseMiddleInitials { get; set; }

	/// <summary>
	/// The part between its delimiters, or "" for an empty part.
	/// </summary>
	public static string GetPartWithDelimiters(string open, string part, string close) => string.IsNullOrEmpty(part) ? string.Empty : open + part + close;

	protected virtual string GetGiven(INamedParts parts)
	{
		string given = Part(parts, TagName.kGiven);
		if (!UseMiddleInitials)
			return given;
		string[] names = given.Split([' '], StringSplitOptions.RemoveEmptyEntries);
		if (names.Length < 2)
			return given;
		return names[0] + " " + string.Join(" ", names.Skip(1).Select(n => char.ToUpper(n[0]) + "."));
	}

	protected virtual string GetSurname(INamedParts parts) => Part(parts, TagName.kSurname);

	public override StringBuilder Format(StringBuilder sb, INamedParts parts, PartsFormatType formatType)
	{
		int start = sb.Length;
		string suffix = Part(parts, TagName.kSuffix);
		if (formatType == PartsFormatType.SurnameFirst)
		{
			Append(sb, start, Part(parts, TagName.kPreSurname));
			Append(sb, start, GetSurname(parts));
			int afterSurname = sb.Length;
			StringBuilder rest = new();
			Append(rest, 0, Part(parts, TagName.kTitle));
			Append(rest, 0, GetGiven(parts));
			Append(rest, 0, suffix, TagName.DelimiterForSuffix);
			if (rest.Length > 0)
				sb.Append(afterSurname > start ? ", " : string.Empty).Append(rest);
			return sb;
		}
		bool inner = formatType == PartsFormatType.Inner;
		bool full = formatType is PartsFormatType.Full or PartsFormatType.Normal or PartsFormatType.None;
		if (!inner)
			Append(sb, start, Part(parts, TagName.kTitle));
		Append(sb, start, GetGiven(parts));
		if (full)
			Append(sb, start, GetPartWithDelimiters("\"", Part(parts, TagName.kNickname), "\""));
		Append(sb, start, Part(parts, TagName.kPreSurname));
		Append(sb, start, GetSurname(parts));
		if (!inner)
			Append(sb, start, suffix, TagName.DelimiterForSuffix);
		if (full)
			Append(sb, start, GetPartWithDelimiters("(", Part(parts, TagName.kOther), ")"));
		return sb;
	}
}

/// <summary>
/// Only the surname (with its prefix).
/// </summary>
public sealed class FormatNameSurnameOnly : NameFormatBase
{
	public override string Name => "SurnameOnly";

	public override StringBuilder Format(StringBuilder sb, INamedParts parts, PartsFormatType formatType)
	{
		int start = sb.Length;
		Append(sb, start, Part(parts, TagName.kPreSurname));
		Append(sb, start, Part(parts, TagName.kSurname));
		return sb;
	}
}

/// <summary>
/// The standard layout with stand-ins for a missing surname or given name.
/// </summary>
public sealed class FormatNameWithMissing : FormatNameStandard
{
	private readonly string _missingSurname;
	private readonly string _missingGiven;

	public FormatNameWithMissing(string missingSurname, string missingGiven)
	{
		_missingSurname = missingSurname;
		_missingGiven = missingGiven;
	}

	public override string Name => "WithMissing";

	protected override string GetGiven(INamedParts parts)
	{
		string given = base.GetGiven(parts);
		return string.IsNullOrEmpty(given) ? _missingGiven : given;
	}

	protected override string GetSurname(INamedParts parts)
	{
		string surname = base.GetSurname(parts);
		return string.IsNullOrEmpty(surname) ? _missingSurname : surname;
	}
}
