using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace CalnoVia.TMG;

	/// <summary>
	/// A TMG project (its .PJC file and the tables beside it) and one of its data sets, loaded into
	/// the <see cref="Database"/>: <see cref="LoadTables"/> reads the data set's records,
	/// <see cref="Convert"/> makes the people, tags, places, sources and exhibits from them.
	/// </summary>
	public sealed class Project
	{
		private readonly string _filePath;
		private readonly TmgTables _tables;
		private readonly TmgConverter _converter;

		/// <summary>
		/// Opens the project of a .PJC file for a data set.
		/// </summary>
		/// <param name="filePath">The project's .PJC file.</param>
		/// <param name="dsid">The data set to load.</param>
		/// <param name="siteLanguage">The site's language (e.g. en-us): tag type labels are taken in it.</param>
		/// <param name="sentenceLanguage">The sentences' language: role sentences are taken in it.</param>
		/// <param name="printerCodes">Converts TMG printer codes in text; null removes them.</param>
		/// <param name="propertiesContext">The settings (tmg.* and database.* options).</param>
		/// <param name="dateFormatterContext">How dates are written.</param>
		public Project(string filePath, int dsid, string siteLanguage, string sentenceLanguage, IPrinterCodes? printerCodes,
			PropertiesContext propertiesContext, DateFormatterContext dateFormatterContext)
		{
			_filePath = filePath;
			var file = propertiesContext.File;
			var options = new TmgOptions
			{
				Language = TmgSentences.GetTmgLanguage(sentenceLanguage),
				LabelLanguage = TmgSentences.GetTmgLanguage(siteLanguage),
				UsePlaceStyle = file.GetValueBoolean("tmg.use-place-style"),
				ShowSingleExcluded = IsShown(file.GetValueString("tmg.single-excluded")),
				ShowDoubleExcluded = IsShown(file.GetValueString("tmg.double-excluded")),
				SuppressMemo = file.GetValueBoolean("tmg.suppress-memo"),
				SuppressPrimaryNameMemo = file.GetValueBoolean("tmg.suppress-primary-name-memo"),
				ExcludedCitations = file.GetValueBoolean("tmg.excluded-citations"),
				UseGlobalSentence = GetBoolean(file, "database.use-global-sentence", true),
				UseLocalSentence = file.GetValueBoolean("database.use-local-sentence"),
			};
			for (int level = 0; level < TmgOptions.kPlaceLevels; level++)
				options.PlaceLevels[level] = GetBoolean(file, "tmg.place-l" + (level + 1).ToString(CultureInfo.InvariantCulture), options.PlaceLevels[level]);

			_tables = new TmgTables(filePath, dsid);
			_converter = new TmgConverter(_tables, options, printerCodes, SourceDispatcher,
				PunctuationHandlerFactory.GetHandler(sentenceLanguage), filePath);
		}

		/// <summary>
		/// Reports the progress of loading and converting, as a percentage.
		/// </summary>
		public event ProgressChangedEventHandler? ProgressChanged;

		/// <summary>Gets the dispatcher that resolves the elements of the source templates.</summary>
		public SourceDispatcher SourceDispatcher { get; } = new SourceDispatcher();

		/// <summary>Gets the converter of the people; its People are filled by <see cref="Convert"/>.</summary>
		public PersonConverter PersonConverter => _converter.PersonConverter;

		/// <summary>
		/// Reads the records of the data set from the project's tables.
		/// </summary>
		/// <param name="reportProgress">Whether <see cref="ProgressChanged"/> is raised after each table.</param>
		public void LoadTables(bool reportProgress)
		{
			log.Info("Loading TMG project {0}, data set {1}", _filePath, _tables.Dsid);
			_tables.Load(reportProgress ? count => OnProgressChanged(count * 100 / TmgTables.kTableCount) : null);
		}

		/// <summary>
		/// Replaces the contents of the Database with the data set read by <see cref="LoadTables"/>.
		/// </summary>
		public void Convert()
		{
			_converter.Convert(OnProgressChanged);
		}

		private void OnProgressChanged(int percent)
		{
			ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(percent, null));
		}

		/// <summary>
		/// Whether a setting for excluded text says to show it; by default it is left out.
		/// </summary>
		private static bool IsShown(string value)
		{
			return value.Trim().ToLowerInvariant() is "1" or "true" or "show" or "include" or "yes";
		}

		/// <summary>
		/// A yes/no setting ("1" is yes), or the default when the settings do not have it.
		/// </summary>
		private static bool GetBoolean(PropertyFile file, string key, bool defaultValue)
		{
			string value = file.GetValueString(key);
			return value.Length == 0 ? defaultValue : value == "1";
		}

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);
	}
