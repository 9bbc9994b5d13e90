using System.Globalization;
using System.Text.RegularExpressions;

namespace CalnoVia.Genealogy;

/// <summary>
/// A share of a person's ethnicity.
/// </summary>
public sealed class EthnicityValue
{
	public EthnicityValue(string name, double percentage)
	{
		Name = name;
		Percentage = percentage;
	}

	public string Name { get; }

	public double Percentage { get; }
}

/// <summary>
/// Reads a person's ethnicity shares from the data.
/// </summary>
public interface IEthnicityReader
{
	List<EthnicityValue> Read(int personId);
}

/// <summary>
/// Reads ethnicity shares from the person's tags of one tag type (db.tag-type-...): each tag's value
/// and text list shares such as "Irish 37.5%", "37.5% Irish" or "Irish" (all of it), separated by
/// semicolons, commas or lines.
/// </summary>
public sealed class EthnicityReader : IEthnicityReader
{
	private static readonly Regex share = new(@"^\s*(?:(?<p>\d+(?:[.,]\d+)?)\s*%\s*(?<n>.+?)|(?<n>.+?)\s*(?<p>\d+(?:[.,]\d+)?)\s*%|(?<n>.+?))\s*$", RegexOptions.CultureInvariant);

	private readonly string _tagTypeKey;

	public EthnicityReader(string tagTypeKey)
	{
		_tagTypeKey = tagTypeKey;
	}

	public List<EthnicityValue> Read(int personId)
	{
		List<EthnicityValue> values = new();
		Person? person = Database.People.GetItemOrNull(personId);
		if (person == null)
			return values;
		foreach (Tag tag in person.Tags)
		{
			if (!tag.TagType.Key.Equals(_tagTypeKey, StringComparison.OrdinalIgnoreCase) || tag.Participants.Get(person)?.IsPrincipal != true)
				continue;
			string text = tag.Memo[Tag.kMemoValue] + "\n" + tag.Memo[Tag.kMemoText];
			foreach (string item in text.Split([';', ',', '\n', '\r'], StringSplitOptions.RemoveEmptyEntries))
			{
				if (item.Trim().Length == 0)
					continue;
				Match match = share.Match(item);
				string name = match.Groups["n"].Value.Trim();
				if (name.Length == 0)
					continue;
				double percentage = match.Groups["p"].Success
					? double.Parse(match.Groups["p"].Value.Replace(',', '.'), CultureInfo.InvariantCulture)
					: 100;
				values.Add(new EthnicityValue(name, percentage));
			}
		}
		return values;
	}
}

/// <summary>
/// A person's ethnicity shares, largest first, with what the shares leave of 100% under the
/// unknown label (when there is one).
/// </summary>
public sealed class Ethnicities
{
	private readonly IEthnicityReader _reader;
	private readonly string _unknownLabel;

	public Ethnicities(IEthnicityReader reader, string unknownLabel)
	{
		_reader = reader;
		_unknownLabel = unknownLabel ?? string.Empty;
	}

	public List<EthnicityValue> GetEthnicityAsList(int personId)
	{
		List<EthnicityValue> values = _reader.Read(personId).OrderByDescending(v => v.Percentage).ToList();
		double total = values.Sum(v => v.Percentage);
		if (values.Count > 0 && total < 99.995 && _unknownLabel.Length > 0)
			values.Add(new EthnicityValue(_unknownLabel, Math.Round(100 - total, 2)));
		return values;
	}
}
