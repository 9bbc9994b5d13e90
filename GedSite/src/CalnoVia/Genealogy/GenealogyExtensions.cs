using System.Text;

namespace CalnoVia.Genealogy;

/// <summary>
/// Extension methods of the genealogy types.
/// </summary>
public static class GenealogyExtensions
{
	/// <summary>
	/// The name of an enum value.
	/// </summary>
	public static string GetName(this Enum value) => value.ToString();

	/// <summary>
	/// The name of an enum value in lower case, words split by '-' ("OccupationAndEducation" gives
	/// "occupation-and-education", "FAMILY" gives "family").
	/// </summary>
	public static string GetNameLower(this Enum value)
	{
		string name = value.ToString();
		StringBuilder sb = new(name.Length + 8);
		for (int i = 0; i < name.Length; i++)
		{
			char c = name[i];
			if (char.IsUpper(c) && i > 0 && (char.IsLower(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]) && char.IsUpper(name[i - 1]))))
				sb.Append('-');
			sb.Append(char.ToLowerInvariant(c));
		}
		return sb.ToString();
	}

	/// <summary>
	/// "all", "primary" or "non-primary", or the person exhibits' "both", "primary-only" or
	/// "not-primary" (anything else is all).
	/// </summary>
	public static PrimaryStatusFilter GetPrimaryStatusFilter(this string value) => value switch
	{
		"primary" or "primary-only" => PrimaryStatusFilter.Primary,
		"non-primary" or "nonprimary" or "not-primary" => PrimaryStatusFilter.NonPrimary,
		_ => PrimaryStatusFilter.All,
	};

	/// <summary>
	/// Adds a filter that is not null.
	/// </summary>
	public static void AddFilter(this List<ITagSetPredicate> filters, ITagSetPredicate? filter)
	{
		if (filter != null)
			filters.Add(filter);
	}

	/// <summary>
	/// True when every filter lets the tag through.
	/// </summary>
	public static bool Evaluate(this List<ITagSetPredicate> filters, Participant participant, TagSetTag tag)
	{
		foreach (ITagSetPredicate filter in filters)
		{
			if (!filter.Filter(participant, tag))
				return false;
		}
		return true;
	}
}

/// <summary>
/// Which exhibits or parents count by their primary mark.
/// </summary>
public enum PrimaryStatusFilter
{
	All,
	Primary,
	NonPrimary,
}
