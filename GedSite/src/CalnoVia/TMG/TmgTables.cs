using System.Reflection;
using CalnoVia.Utility;
using XBaseReader;

namespace CalnoVia.TMG;

	/// <summary>
	/// The tables of one data set of a TMG project, read from the project's .DBF files.
	/// </summary>
	/// <remarks>
	/// The table files sit beside the project file and are named by the project prefix (the project
	/// file name without its extension and last underscore) followed by the table suffix, in any
	/// letter case. Only the records of the chosen data set are kept; the name and place
	/// dictionaries belong to every data set, and styles of data set 0 are built in.
	/// </remarks>
	internal sealed class TmgTables
	{
		private readonly string _folder;
		private readonly string _prefix;
		private int _dsid;
		private readonly Dictionary<string, string> _files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public TmgTables(string projectFilePath, int dsid)
		{
			_folder = Path.GetDirectoryName(Path.GetFullPath(projectFilePath)) ?? ".";
			string name = Path.GetFileNameWithoutExtension(projectFilePath);
			_prefix = name.EndsWith("_", StringComparison.Ordinal) ? name.Substring(0, name.Length - 1) : name;
			_dsid = dsid;
			foreach (string path in Directory.EnumerateFiles(_folder))
			{
				if (Path.GetExtension(path).Equals(".dbf", StringComparison.OrdinalIgnoreCase))
					_files[Path.GetFileNameWithoutExtension(path)] = path;
			}
		}

		/// <summary>Gets the data set whose records are read.</summary>
		public int Dsid => _dsid;

		/// <summary>Gets every data set of the project.</summary>
		public List<DataSetRecord> DataSets { get; private set; } = new();
		public List<PersonRecord> People { get; private set; } = new();
		public List<NameRecord> Names { get; private set; } = new();
		public Dictionary<int, string> NameDictionary { get; private set; } = new();
		public List<PartTypeRecord> NamePartTypes { get; private set; } = new();
		public List<PartValueRecord> NamePartValues { get; private set; } = new();
		public List<EventRecord> Events { get; private set; } = new();
		public List<WitnessRecord> Witnesses { get; private set; } = new();
		public List<RelationshipRecord> Relationships { get; private set; } = new();
		public List<PlaceRecord> Places { get; private set; } = new();
		public Dictionary<int, string> PlaceDictionary { get; private set; } = new();
		public List<PartTypeRecord> PlacePartTypes { get; private set; } = new();
		public List<PartValueRecord> PlacePartValues { get; private set; } = new();
		public List<StyleRecord> Styles { get; private set; } = new();
		public List<TagTypeRecord> TagTypes { get; private set; } = new();
		public List<SourceRecord> Sources { get; private set; } = new();
		public List<SourceTypeRecord> SourceTypes { get; private set; } = new();
		public List<SourceElementRecord> SourceElements { get; private set; } = new();
		public List<CitationRecord> Citations { get; private set; } = new();
		public List<RepositoryRecord> Repositories { get; private set; } = new();
		public List<RepositoryLinkRecord> RepositoryLinks { get; private set; } = new();
		public List<ExhibitRecord> Exhibits { get; private set; } = new();
		public List<FlagRecord> Flags { get; private set; } = new();

		/// <summary>The number of tables <see cref="Load"/> reads; used for progress.</summary>
		public const int kTableCount = 23;

		/// <summary>
		/// Reads every table, calling <paramref name="progress"/> after each one with the number of
		/// tables read so far.
		/// </summary>
		public void Load(Action<int>? progress)
		{
			int count = 0;
			void Step() => progress?.Invoke(++count);

			// The person, name, event and tag type tables must exist; the others may be missing in
			// a project that never used them.
			DataSets = ReadAll<DataSetRecord>("D"); Step();
			// A data set the project does not have (e.g. none chosen yet) gives way to the first one.
			if (DataSets.Count > 0 && !DataSets.Any(d => d.Dsid == _dsid))
			{
				log.Warn("TMG project has no data set {0}; data set {1} ({2}) is read", _dsid, DataSets[0].Dsid, DataSets[0].Name);
				_dsid = DataSets[0].Dsid;
			}
			People = Read<PersonRecord>("$", r => r.Dsid, true); Step();
			Names = Read<NameRecord>("N", r => r.Dsid, true); Step();
			NameDictionary = ReadDictionary("ND"); Step();
			NamePartTypes = Read<PartTypeRecord>("NPT", r => r.Dsid, false, true); Step();
			NamePartValues = Read<PartValueRecord>("NPV", r => r.Dsid, false); Step();
			Events = Read<EventRecord>("G", r => r.Dsid, true); Step();
			Witnesses = Read<WitnessRecord>("E", r => r.Dsid, false); Step();
			Relationships = Read<RelationshipRecord>("F", r => r.Dsid, false); Step();
			Places = Read<PlaceRecord>("P", r => r.Dsid, false); Step();
			PlaceDictionary = ReadDictionary("PD"); Step();
			PlacePartTypes = Read<PartTypeRecord>("PPT", r => r.Dsid, false, true); Step();
			PlacePartValues = Read<PartValueRecord>("PPV", r => r.Dsid, false); Step();
			Styles = Read<StyleRecord>("ST", r => r.Dsid, false, true); Step();
			TagTypes = Read<TagTypeRecord>("T", r => r.Dsid, true); Step();
			Sources = Read<SourceRecord>("M", r => r.Dsid, false); Step();
			SourceTypes = Read<SourceTypeRecord>("A", r => r.Dsid, false); Step();
			SourceElements = Read<SourceElementRecord>("U", r => r.Dsid, false); Step();
			Citations = Read<CitationRecord>("S", r => r.Dsid, false); Step();
			Repositories = Read<RepositoryRecord>("R", r => r.Dsid, false); Step();
			RepositoryLinks = Read<RepositoryLinkRecord>("W", r => r.Dsid, false); Step();
			Exhibits = Read<ExhibitRecord>("I", r => r.Dsid, false); Step();
			Flags = Read<FlagRecord>("C", r => r.Dsid, false); Step();
		}

		/// <summary>
		/// Gets the path of a table file, or null when the project has no such table.
		/// </summary>
		public string? GetTablePath(string suffix)
		{
			return _files.TryGetValue(_prefix + suffix, out string? path) ? path : null;
		}

		private List<T> Read<T>(string suffix, Func<T, int> dsid, bool required, bool includeBuiltIn = false) where T : new()
		{
			string? path = GetTablePath(suffix);
			if (path == null)
			{
				if (required)
					throw new FileNotFoundException($"TMG table {_prefix}{suffix}.dbf not found in {_folder}");
				log.Warn("TMG table {0}{1}.dbf not found", _prefix, suffix);
				return new List<T>();
			}
			using var table = new XBaseTable(path);
			var records = table.Read<T>().Where(r => dsid(r) == _dsid || (includeBuiltIn && dsid(r) == 0)).ToList();
			log.Debug("Read {0} records of data set {1} from {2}", records.Count, _dsid, Path.GetFileName(path));
			return records;
		}

		private List<T> ReadAll<T>(string suffix) where T : new()
		{
			string? path = GetTablePath(suffix);
			if (path == null)
				return new List<T>();
			using var table = new XBaseTable(path);
			return table.Read<T>().ToList();
		}

		private Dictionary<int, string> ReadDictionary(string suffix)
		{
			var result = new Dictionary<int, string>();
			string? path = GetTablePath(suffix);
			if (path == null)
				return result;
			using var table = new XBaseTable(path);
			foreach (var record in table.Read<DictionaryRecord>())
				result[record.Uid] = record.Value;
			return result;
		}

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);
	}
