/*
 * Builds one name string for Gendex output from a name's parts, using fallback text when the given
 * name or surname is empty. The default layout follows spoken order and wraps the surname in
 * slashes. The two sort layouts put the name before a comma and add the extra parts after it. Any
 * other format type uses the default layout.
 */
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite;

//************************************************************************************
public sealed class FormatNameForGendex : IPartsFormat
{
	private static readonly char[] partDelimiters =
	[
		'"', '\'', '('
	];

	private const string kSpace = " ";
	private const string kCommaSpace = ", ";

	private const int kNotFound = -1;

	private readonly string _missingSurname;
	private readonly string _missingGiven;

	/// <summary>
	/// missingSurname and missingGiven are written in place of a surname or given name that is null
	/// or empty.
	/// </summary>
	public FormatNameForGendex(string missingSurname, string missingGiven)
	{
		_missingSurname = missingSurname;
		_missingGiven = missingGiven;
	}

	public string Name => "FormatNameForGendex";

	public string Format(INamedParts parts)
	{
		var sb = new StringBuilder(64);

		return Format(sb, parts).ToString();
	}

	public string Format(INamedParts parts, PartsFormatType formatType)
	{
		var sb = new StringBuilder(64);

		return Format(sb, parts, formatType).ToString();
	}

	/// <summary>
	/// The order is title, given, nickname, pre-surname, slashed surname, comma and suffix, then
	/// other; with missingSurname "?" and an empty surname, the surname slot becomes "/?/".
	/// </summary>
	public StringBuilder Format(StringBuilder sb, INamedParts parts)
	{
		var emit = new Emit(sb);

		emit.Append(parts["Title"]);
		EmitPartOrMissing(emit, kSpace, parts["Given"], _missingGiven);
		emit.Append(kSpace, FormatNameStandard.GetPartWithDelimiters("(\"", parts["Nickname"], "\")"));
		emit.Append(kSpace, parts["PreSurname"]);
		EmitSurnameOrMissing(emit, kSpace, parts["Surname"], _missingSurname);
		emit.Append(kCommaSpace, parts["Suffix"]);
		emit.Append(kSpace, FormatNameStandard.GetPartWithDelimiters("(", parts["Other"], ")"));

		return sb;
	}

	private static void EmitPartOrMissing(Emit emit, string prefix, string part, string missing)
	{
		if (string.IsNullOrEmpty(part))
		{
			emit.Append(prefix, missing);
		}
		else
		{
			emit.Append(prefix, part);
		}
	}

	/// <summary>
	/// The slashes are written even when the surname is missing, so the surname position is always
	/// marked.
	/// </summary>
	private static void EmitSurnameOrMissing(Emit emit, string prefix, string part, string missing)
	{
		if (string.IsNullOrEmpty(part))
		{
			emit.Append(prefix, "/", missing, "/");
		}
		else
		{
			emit.Append(prefix, "/", part, "/");
		}
	}

	public StringBuilder Format(StringBuilder sb, INamedParts parts, PartsFormatType formatType)
	{
		// Only these two types reach this layout; every other value goes to the default layout at
		// the end.
		if (formatType == PartsFormatType.SortTogetherAlphabetically || formatType == PartsFormatType.SortByNames)
		{
			var emit = new Emit(sb);

			// SortByNames leaves out pre-surname and surname, so the given name comes first.
			if (formatType == PartsFormatType.SortTogetherAlphabetically)
			{
				emit.Append(parts["PreSurname"]);
				EmitPartOrMissing(emit, kSpace, parts["Surname"], _missingSurname);
			}

			EmitPartOrMissing(emit, ", ", parts["Given"], _missingGiven);

			// Each Append takes the current separator and returns the one for the next extra, so
			// the order of this chain matters.
			var d = ", ";

			d = emit.Append(d, kSpace, string.Empty, parts["Suffix"], string.Empty);
			d = emit.Append(d, kSpace, string.Empty, FormatNameStandard.GetPartWithDelimiters("(\"", parts["Nickname"], "\")"), string.Empty);
			// Here the title is wrapped in parentheses among the extras instead of leading the
			// name as it does in the default layout.
			d = emit.Append(d, kSpace, "(", parts["Title"], ")");
			d = emit.Append(d, kSpace, string.Empty, FormatNameStandard.GetPartWithDelimiters("(", parts["Other"], ")"), string.Empty);

			return sb;
		}

		return Format(sb, parts);
	}
}
