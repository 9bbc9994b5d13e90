using System.Text;
using CalnoVia.Utility;

namespace CalnoVia.Genealogy;

/// <summary>
/// A place of an event. Its parts are "1" (the smallest, a town) up to the largest (a country) as
/// the data file lists them, "Text" the place as written, and "Note"; an event with more than one
/// place chains them through <see cref="NextPlace"/>.
/// </summary>
public sealed partial class Place : IHasExhibits, IGenItem
{
	public const string kText = "Text";
	public const string kNote = "Note";

	public Place(int id)
	{
		ID = id;
	}

	/// <summary>
	/// Names the place's page.
	/// </summary>
	public int ID { get; }

	public NamedParts Parts { get; set; } = new NamedParts();

	/// <summary>
	/// The place parts in order, smallest first.
	/// </summary>
	public List<string> Levels { get; } = new();

	public bool HasLatLong => LatLong != null;

	/// <summary>
	/// The coordinates, or null when the place has none.
	/// </summary>
	public GeoCoordinate LatLong { get; private set; } = null!;

	/// <summary>
	/// The event's next place (its place 2), or null.
	/// </summary>
	public Place? NextPlace { get; set; }

	/// <summary>
	/// 1 for the event's first place, 2 for its second.
	/// </summary>
	public int EventPlaceIndex { get; set; } = 1;

	public List<Exhibit> Exhibits { get; } = new();

	public void SetLatLong(double latitude, double longitude)
	{
		LatLong = new GeoCoordinate(latitude, longitude);
	}

	/// <summary>
	/// Sets the parts from the place as written, split at commas.
	/// </summary>
	public void SetText(string text)
	{
		Parts[kText] = text.Trim();
		Levels.Clear();
		foreach (string part in text.Split(','))
			Levels.Add(part.Trim());
		for (int i = 0; i < Levels.Count; i++)
			Parts[(i + 1).ToString()] = Levels[i];
	}

	/// <summary>
	/// The place of the chain with this index (this place or one after it), or null.
	/// </summary>
	public Place? GetPlaceByIndex(int index)
	{
		for (Place? place = this; place != null; place = place.NextPlace)
		{
			if (place.EventPlaceIndex == index)
				return place;
		}
		return null;
	}

	/// <summary>
	/// The place as written, without empty parts.
	/// </summary>
	public string Format() => Format(null);

	public string Format(IPartsFormat? format)
	{
		if (format != null)
			return format.Format(Parts);
		StringBuilder sb = new();
		foreach (string level in Levels)
		{
			if (level.Length == 0)
				continue;
			if (sb.Length > 0)
				sb.Append(", ");
			sb.Append(level);
		}
		return sb.Length > 0 ? sb.ToString() : Parts[kText] ?? string.Empty;
	}

	/// <summary>
	/// The place has something for a page of its own: a note, coordinates or exhibits.
	/// </summary>
	public bool HasInformation() => HasLatLong || Exhibits.Count > 0 || !string.IsNullOrEmpty(Parts[kNote]);

	/// <summary>
	/// The place text with empty parts and extra spaces taken out ("a, , b" gives "a, b").
	/// </summary>
	public static string GetCleanedPlace(string place)
	{
		if (string.IsNullOrEmpty(place))
			return string.Empty;
		return string.Join(", ", place.Split(',').Select(p => string.Join(" ", p.Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries))).Where(p => p.Length > 0));
	}

	public override string ToString() => Format();
}
