namespace CalnoVia.Genealogy;

/// <summary>
/// The genealogy data of the open file, filled by a loader (GEDCOM or TMG) and read by every page maker.
/// </summary>
public static class Database
{
	private static readonly Dictionary<string, object> _criteriaCache = new();

	/// <summary>
	/// Everybody in the database, keyed by ID.
	/// </summary>
	public static GenCollection<Person> People { get; private set; } = new();

	public static GenCollection<Family> Families { get; private set; } = new();

	public static GenCollection<Source> Sources { get; private set; } = new();

	public static GenCollection<Place> Places { get; private set; } = new();

	public static List<Exhibit> Exhibits { get; private set; } = new();

	/// <summary>
	/// The source templates the data file holds, by name.
	/// </summary>
	public static Dictionary<string, SourceTemplate> SourceTemplates { get; private set; } = new(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// The program that made the data: "TMG Project", "Family Historian", "RootsMagic", or the
	/// name given in a GEDCOM header.
	/// </summary>
	public static string SourceApplication { get; set; } = string.Empty;

	/// <summary>
	/// The file the data came from; empty when nothing is loaded.
	/// </summary>
	public static string FilePath { get; set; } = string.Empty;

	public static GenTagTypes TagTypes { get; private set; } = new();

	/// <summary>
	/// The people for a person picker; null while no data is loaded.
	/// </summary>
	public static Picklist? Picklist { get; private set; }

	/// <summary>
	/// True when any family has exhibits, so the family exhibit pass can be skipped when none has.
	/// </summary>
	public static bool HasFamilyExhibits { get; private set; }

	/// <summary>
	/// Empties the database before a load.
	/// </summary>
	public static void Clear()
	{
		People = new();
		Families = new();
		Sources = new();
		Places = new();
		Exhibits = new();
		SourceTemplates = new(StringComparer.OrdinalIgnoreCase);
		TagTypes = new();
		SourceApplication = string.Empty;
		FilePath = string.Empty;
		Picklist = null;
		HasFamilyExhibits = false;
		ResetCriteria();
	}

	/// <summary>
	/// Called by a loader once everything is in: works out what is derived from the whole set.
	/// </summary>
	public static void Complete()
	{
		HasFamilyExhibits = Families.Any(f => f.Exhibits.Count > 0);
		Picklist = new Picklist(People);
		ResetCriteria();
	}

	public static List<Exhibit> GetAllExhibits() => new(Exhibits);

	/// <summary>
	/// Forgets the results that criteria terms keep between people (ancestor and descendant sets and
	/// the like), so that they are worked out again from the current data and settings.
	/// </summary>
	public static void ResetCriteria()
	{
		lock (_criteriaCache)
		{
			_criteriaCache.Clear();
		}
	}

	/// <summary>
	/// A value kept for criteria terms until the next <see cref="ResetCriteria"/>.
	/// </summary>
	public static T GetCriteriaCache<T>(string key, Func<T> create) where T : class
	{
		lock (_criteriaCache)
		{
			if (!_criteriaCache.TryGetValue(key, out object? value))
			{
				value = create();
				_criteriaCache[key] = value;
			}
			return (T)value;
		}
	}
}

/// <summary>
/// One line of the person picker.
/// </summary>
public sealed class PicklistItem
{
	public PicklistItem(int id, string name, string birth, string death)
	{
		ID = id;
		Name = name;
		Birth = birth;
		Death = death;
	}

	public int ID { get; }
	public string Name { get; }
	public string Birth { get; }
	public string Death { get; }
}

/// <summary>
/// The people of the database as the person picker lists them: ID, name, birth and death.
/// </summary>
public sealed class Picklist
{
	public Picklist(IEnumerable<Person> people)
	{
		foreach (Person person in people)
		{
			Items.Add(new PicklistItem(person.ID, person.Name?.Format() ?? string.Empty,
				person.Birth?.Date?.Format() ?? string.Empty, person.Death?.Date?.Format() ?? string.Empty));
		}
	}

	public List<PicklistItem> Items { get; } = new();
}
