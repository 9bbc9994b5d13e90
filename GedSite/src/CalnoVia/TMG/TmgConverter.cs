using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using CalnoVia.Genealogy;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace CalnoVia.TMG;

	/// <summary>
	/// Converts the tables of one TMG data set into the <see cref="Database"/>: tag types with
	/// their roles and sentences, places, repositories, sources and citations, then the people
	/// (through <see cref="PersonConverter"/>) and the exhibits.
	/// </summary>
	internal sealed class TmgConverter
	{
		/// <summary>The application name the rest of the program knows TMG data by.</summary>
		public const string kSourceApplication = "TMG Project";

		private const string kNoTemplate = "--";

		/// <summary>Separates the parts of a TMG memo.</summary>
		private const string kMemoPartDelimiter = "||";

		private static readonly Regex _styleVariable = new Regex(@"\[([^\]:]+)\]", RegexOptions.Compiled);

		private static readonly Regex _doubleExcluded = new Regex(@"\{\{(.*?)\}\}", RegexOptions.Compiled | RegexOptions.Singleline);
		private static readonly Regex _singleExcluded = new Regex(@"\{([^{}]*)\}", RegexOptions.Compiled);

		private static readonly Regex _printerCodeRegex = new Regex(@"\[/?:?[A-Z_]+:?\]", RegexOptions.Compiled);

		/// <summary>
		/// The place levels L1 to L10, each by the names its part type may have.
		/// </summary>
		private static readonly string[][] _placeLevels =
		{
			new[] { "Addressee" }, new[] { "Detail" }, new[] { "City" }, new[] { "County" }, new[] { "State" },
			new[] { "Country" }, new[] { "Postal", "PostalCode", "Zip" }, new[] { "Phone" }, new[] { "LatLong", "Lat/Long" }, new[] { "Temple" },
		};

		private readonly TmgTables _tables;
		private readonly IPrinterCodes? _printerCodes;
		private readonly SourceDispatcher _sourceDispatcher;
		private readonly IPunctuationHandler _punctuationHandler;
		private readonly string _projectFilePath;

		public TmgConverter(TmgTables tables, TmgOptions options, IPrinterCodes? printerCodes, SourceDispatcher sourceDispatcher, IPunctuationHandler punctuationHandler, string projectFilePath)
		{
			_tables = tables;
			Options = options;
			_printerCodes = printerCodes;
			_sourceDispatcher = sourceDispatcher;
			_punctuationHandler = punctuationHandler;
			_projectFilePath = projectFilePath;
			PersonConverter = new PersonConverter(this);
		}

		public TmgTables Tables => _tables;
		public TmgOptions Options { get; }
		public PersonConverter PersonConverter { get; }

		/// <summary>Tag types by T.ETYPENUM.</summary>
		public Dictionary<int, GenTagType> TagTypes { get; } = new();

		/// <summary>Tag type records by T.ETYPENUM.</summary>
		public Dictionary<int, TagTypeRecord> TagTypeRecords { get; } = new();

		/// <summary>Places by P.RECNO.</summary>
		public Dictionary<int, Place> Places { get; } = new();

		/// <summary>Sources by M.MAJNUM.</summary>
		public Dictionary<int, Source> Sources { get; } = new();

		/// <summary>Citations by S.RECNO.</summary>
		public Dictionary<int, Citation> CitationsById { get; } = new();

		/// <summary>Citations by cited record type (S.STYPE) and record number (S.REFREC), in order.</summary>
		public Dictionary<(char, int), List<Citation>> Citations { get; } = new();

		/// <summary>
		/// Replaces the contents of the Database with the data set, calling
		/// <paramref name="progress"/> with a percentage.
		/// </summary>
		public void Convert(Action<int>? progress)
		{
			Database.Clear();
			Database.SourceApplication = kSourceApplication;
			Database.FilePath = _projectFilePath;

			ConvertTagTypes();
			ConvertPlaces();
			ConvertSources();
			ConvertCitations();
			PersonConverter.Convert(progress);
			ConvertExhibits();

			Database.Complete();
			log.Info("{0}: {1} people, {2} families, {3} sources, {4} places, {5} exhibits",
				Path.GetFileName(_projectFilePath), Database.People.Count, Database.Families.Count, Database.Sources.Count,
				Database.Places.Count, Database.Exhibits.Count);
		}

		#region Text and dates
		/// <summary>
		/// Converts the printer codes of TMG text with the printer codes handed in, or removes them
		/// when there are none.
		/// </summary>
		public string Text(string? text)
		{
			if (string.IsNullOrEmpty(text))
				return string.Empty;
			if (text!.IndexOf('{') >= 0)
			{
				// TMG marks excluded text with {single} and {{double}} braces.
				text = _doubleExcluded.Replace(text, m => Options.ShowDoubleExcluded ? m.Groups[1].Value : string.Empty);
				text = _singleExcluded.Replace(text, m => Options.ShowSingleExcluded ? m.Groups[1].Value : string.Empty);
			}
			return (_printerCodes != null ? _printerCodes.Convert(text!) : _printerCodeRegex.Replace(text!, string.Empty)).Trim();
		}

		/// <summary>
		/// Puts a TMG memo into named parts: the whole memo as Text, and each part (TMG separates
		/// memo parts with "||") as M1, M2, …
		/// </summary>
		public NamedParts Memo(string? memo)
		{
			var parts = new NamedParts();
			if (string.IsNullOrEmpty(memo) || Options.SuppressMemo)
				return parts;
			string[] pieces = memo!.Split(new[] { kMemoPartDelimiter }, StringSplitOptions.None);
			parts[Tag.kMemoText] = Text(string.Join(" ", pieces.Select(p => p.Trim()).Where(p => p.Length > 0)));
			for (int i = 0; i < pieces.Length; i++)
				parts["M" + (i + 1).ToString(CultureInfo.InvariantCulture)] = Text(pieces[i]);
			return parts;
		}

		/// <summary>
		/// Converts a TMG date field to a date range.
		/// </summary>
		public static GenDateRange ConvertDate(string? value)
		{
			var date = TmgDate.Parse(value);
			if (date.IsEmpty)
				return new GenDateRange();
			if (!date.IsRegular)
				return new GenDateRange(GenDateRangeType.Text, null, null, date.Text);
			var date1 = Value(date.Year1, date.Month1, date.Day1, date.OldStyle1);
			var date2 = date.HasDate2 ? Value(date.Year2, date.Month2, date.Day2, date.OldStyle2) : null;
			var type = date.Qualifier switch
			{
				TmgDateQualifier.Before => GenDateRangeType.Before,
				TmgDateQualifier.Say => GenDateRangeType.Say,
				TmgDateQualifier.Circa => GenDateRangeType.Circa,
				TmgDateQualifier.After => GenDateRangeType.After,
				TmgDateQualifier.Between => GenDateRangeType.BetweenAnd,
				TmgDateQualifier.Or => GenDateRangeType.EitherOr,
				TmgDateQualifier.FromTo => date2!.IsEmpty ? GenDateRangeType.From : GenDateRangeType.FromTo,
				_ => GenDateRangeType.Exact,
			};
			return new GenDateRange(type, date1, date2, null);
		}

		/// <summary>
		/// An Old Style (dual dated) year is kept as written in TMG, e.g. 1712/13.
		/// </summary>
		private static GenDateValue Value(int year, int month, int day, bool oldStyle)
		{
			string dual = oldStyle ? year.ToString(CultureInfo.InvariantCulture) + "/" + ((year + 1) % 100).ToString("D2", CultureInfo.InvariantCulture) : string.Empty;
			return new GenDateValue(year, month, day, false, dual);
		}
		#endregion

		#region Tag types
		/// <summary>
		/// Makes a tag type for each T record, with a role for each role that has a sentence in the
		/// sentence language (split into male and female forms at "$!&"), labelled as the data says.
		/// </summary>
		private void ConvertTagTypes()
		{
			foreach (var record in _tables.TagTypes)
			{
				string label = GetTranslation(record.Properties, "l", record.Name);
				var tagType = new GenTagType(record.Name, GetGroup(record), label)
				{
					SourceTag = record.GedcomTag,
				};
				var sentences = TmgSentences.Parse(record.Sentence, Options.Language);
				// A role is made for each role with a sentence; where a role has none, the role is
				// left out so that the site's default sentence is used for it.
				if (Options.UseGlobalSentence)
				{
					foreach (var pair in sentences.Sentences.Where(p => p.Value.Length > 0))
					{
						var role = new Role(pair.Key, GetRoleLabel(sentences, pair.Key)) { IsFromGedcom = true };
						SetTemplates(role, pair.Value);
						tagType.AddRole(role);
					}
				}
				TagTypes[record.TagTypeId] = tagType;
				TagTypeRecords[record.TagTypeId] = record;
				Database.TagTypes.Add(tagType);
			}
		}

		private static string GetRoleLabel(TmgSentences sentences, string role)
		{
			var label = sentences.Labels.FirstOrDefault(l => l.Key == role).Value;
			if (!string.IsNullOrEmpty(label))
				return label;
			return role switch
			{
				TmgSentences.kPrincipalRole => "Principal",
				TmgSentences.kWitnessRole => "Witness",
				_ => role,
			};
		}

		private static void SetTemplates(Role role, string sentence)
		{
			string[] forms = sentence.Split(new[] { TmgSentences.kDelimiter }, StringSplitOptions.None);
			role.AllTemplate = new RoleTemplate(forms[0].Trim());
			if (forms.Length > 1)
			{
				role.MaleTemplate = new RoleTemplate(forms[0].Trim());
				role.FemaleTemplate = new RoleTemplate(forms[1].Trim());
			}
		}

		/// <summary>
		/// Gets a translation from a T.PROPERTIES memo (lines such as l_FRENCH=label), or the
		/// default when there is none for the language.
		/// </summary>
		private string GetTranslation(string properties, string kind, string defaultValue)
		{
			string prefix = kind + "_" + Options.LabelLanguage + "=";
			foreach (string line in properties.Split('\r', '\n'))
			{
				if (line.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && line.Length > prefix.Length)
					return line.Substring(prefix.Length).Trim();
			}
			return defaultValue;
		}

		/// <summary>
		/// The group of a tag type, by its GEDCOM tag, else its name, else its TMG group code
		/// (4 birth, 6 marriage, 7 divorce).
		/// </summary>
		private static TagGroup GetGroup(TagTypeRecord record)
		{
			switch (record.GedcomTag.Trim().ToUpperInvariant())
			{
				case "NAME": return TagGroup.Name;
				case "BIRT": return TagGroup.Birth;
				case "CHR":
				case "BAPM": return TagGroup.Baptism;
				case "MARR": return TagGroup.Marriage;
				case "DIV": return TagGroup.Divorce;
				case "DEAT": return TagGroup.Death;
				case "BURI": return TagGroup.Burial;
				case "OCCU":
				case "EDUC": return TagGroup.OccupationAndEducation;
			}
			if (record.Name.StartsWith("Name", StringComparison.OrdinalIgnoreCase))
				return TagGroup.Name;
			return record.Admin switch
			{
				4 => TagGroup.Birth,
				6 => TagGroup.Marriage,
				7 => TagGroup.Divorce,
				_ => TagGroup.Misc,
			};
		}
		#endregion

		#region Places
		/// <summary>
		/// Makes a place for each P record from its part values: the chosen levels, in level order,
		/// make the place text; every part is also kept under its part type name, and a Lat/Long
		/// part gives the coordinates.
		/// </summary>
		private void ConvertPlaces()
		{
			var partTypes = _tables.PlacePartTypes.GroupBy(t => t.Id).ToDictionary(g => g.Key, g => g.First());
			var values = _tables.PlacePartValues.ToLookup(v => v.RecordId);
			foreach (var record in _tables.Places)
			{
				var place = new Place(record.RecordId);
				var levels = new string[TmgOptions.kPlaceLevels];
				foreach (var value in values[record.RecordId])
				{
					if (!_tables.PlaceDictionary.TryGetValue(value.Uid, out string? text) || !partTypes.TryGetValue(value.PartTypeId, out var partType))
						continue;
					text = text.Trim();
					place.Parts[partType.Value] = text;
					int level = GetPlaceLevel(partType.Value);
					if (level < 0)
						continue;
					levels[level] = text;
					if (level == 8)
						SetLatLong(place, text);
				}
				var style = Options.UsePlaceStyle ? GetPlaceStyle(record.StyleId) : null;
				place.SetText(style != null
					? FormatStyle(style.Output, place.Parts)
					: string.Join(", ", levels.Where((l, i) => Options.PlaceLevels[i] && !string.IsNullOrEmpty(l))));
				if (record.Comment.Length > 0)
					place.Parts[Place.kNote] = Text(record.Comment);
				Places[record.RecordId] = place;
				Database.Places.Add(place);
			}
		}

		/// <summary>
		/// The place style of a place, or the data set's default place style; null when neither
		/// has an output template.
		/// </summary>
		private StyleRecord? GetPlaceStyle(int styleId)
		{
			if (styleId == 0)
				styleId = _tables.DataSets.FirstOrDefault(d => d.Dsid == _tables.Dsid)?.PlaceStyle ?? 0;
			var style = _tables.Styles.FirstOrDefault(s => s.StyleId == styleId);
			return style != null && style.Output.Trim().Length > 0 ? style : null;
		}

		/// <summary>
		/// Fills a style's output template ([CITY], [COUNTY], …) with the parts; the commas of parts
		/// that are empty are dropped.
		/// </summary>
		private static string FormatStyle(string template, NamedParts parts)
		{
			string text = _styleVariable.Replace(template, m => parts[m.Groups[1].Value.Trim()]);
			return string.Join(", ", text.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0));
		}

		private static int GetPlaceLevel(string name)
		{
			string key = name.Replace(" ", string.Empty);
			for (int i = 0; i < _placeLevels.Length; i++)
			{
				if (_placeLevels[i].Any(n => n.Equals(key, StringComparison.OrdinalIgnoreCase)))
					return i;
			}
			return -1;
		}

		private static void SetLatLong(Place place, string text)
		{
			string[] pair = text.Split(',');
			if (pair.Length == 2
				&& double.TryParse(pair[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double latitude)
				&& double.TryParse(pair[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double longitude))
				place.SetLatLong(latitude, longitude);
		}
		#endregion

		#region Sources
		/// <summary>
		/// Makes a source for each M record: the element values of M.INFO (piece k is element group
		/// k) under each element name of that group, the title, abbreviation and source memo, the
		/// primary repository, and a formatter for the source's templates.
		/// </summary>
		private void ConvertSources()
		{
			var elementsByGroup = _tables.SourceElements.ToLookup(e => e.GroupNumber);
			foreach (var element in _tables.SourceElements)
				_sourceDispatcher.AddElement(Unbracket(element.Element));

			var repositories = new Dictionary<int, RepositoryRecord>();
			foreach (var record in _tables.Repositories)
				repositories[record.RecordId] = record;
			var links = _tables.RepositoryLinks.OrderByDescending(l => l.Primary).ToLookup(l => l.SourceId);

			bool useRefIds = UseRefIds(_tables.Sources.Select(s => s.RefId));
			foreach (var record in _tables.Sources)
			{
				var source = new Source(useRefIds ? record.RefId : record.SourceId);
				string[] info = record.Info.Split(new[] { TmgSentences.kDelimiter }, StringSplitOptions.None);
				for (int group = 1; group <= info.Length; group++)
					SetElement(source.Parts, elementsByGroup[group], Text(info[group - 1]));
				SetElement(source.Parts, elementsByGroup[1], Text(record.Title));
				source.Parts["Title"] = Text(record.Title);
				source.Parts["Abbreviation"] = record.Abbreviation;
				source.Parts["Text"] = Text(record.Text);

				var link = links[record.SourceId].FirstOrDefault();
				if (link != null && repositories.TryGetValue(link.RepositoryId, out var repository))
				{
					source.Repository = ConvertRepository(repository, link);
					SetElement(source.Parts, elementsByGroup[22], source.Repository.Parts["Name"]);
					SetElement(source.Parts, elementsByGroup[23], source.Repository.Parts["Address"]);
					SetElement(source.Parts, elementsByGroup[24], link.Reference);
					SetElement(source.Parts, elementsByGroup[32], source.Repository.Parts["Note"]);
				}

				var sourceType = GetSourceType(record);
				source.SourceType = sourceType?.Name ?? string.Empty;
				source.Formatter = new TmgSourceFormat(source.SourceType,
					Template(record.FullForm, sourceType?.CustomFoot, sourceType?.Foot),
					Template(record.ShortForm, sourceType?.CustomShort, sourceType?.Short),
					Template(record.BibliographyForm, sourceType?.CustomBibliography, sourceType?.Bibliography),
					_sourceDispatcher, _punctuationHandler, Text);
				Sources[record.SourceId] = source;
				Database.Sources.Add(source);
			}
		}

		private Repository ConvertRepository(RepositoryRecord record, RepositoryLinkRecord link)
		{
			var repository = new Repository(record.RefId != 0 ? record.RefId : record.RecordId);
			repository.Parts["Name"] = Text(record.Name);
			repository.Parts["Abbreviation"] = record.Abbreviation;
			repository.Parts["Note"] = Text(record.Memo);
			repository.Parts["Reference"] = link.Reference;
			if (Places.TryGetValue(record.Address, out Place? address))
				repository.Parts["Address"] = address.Format();
			return repository;
		}

		/// <summary>
		/// The source type of a source: its custom type when it has one, else its standard type.
		/// </summary>
		private SourceTypeRecord? GetSourceType(SourceRecord record)
		{
			if (record.CustomType != 0)
			{
				var custom = _tables.SourceTypes.FirstOrDefault(t => t.RuleSet == 3 && t.SourceType == record.CustomType);
				if (custom != null)
					return custom;
			}
			return _tables.SourceTypes.FirstOrDefault(t => t.RuleSet == 1 && t.SourceType == record.Type)
				?? _tables.SourceTypes.FirstOrDefault(t => t.SourceType == record.Type);
		}

		/// <summary>
		/// The first template that is given: the source's own, the type's custom one, the type's
		/// standard one. "--" counts as none.
		/// </summary>
		private static string Template(params string?[] templates)
		{
			foreach (string? template in templates)
			{
				if (!string.IsNullOrWhiteSpace(template) && template!.Trim() != kNoTemplate)
					return template.Trim();
			}
			return string.Empty;
		}

		/// <summary>
		/// Makes a citation for each S record of a source and files it under the record it cites.
		/// A citation's parts are its source's parts with the citation detail (also as Page and CD),
		/// reference and memo.
		/// </summary>
		private void ConvertCitations()
		{
			var elementsByGroup = _tables.SourceElements.ToLookup(e => e.GroupNumber);
			var names = _tables.SourceElements.Select(e => Unbracket(e.Element)).Concat(new[] { "Title", "Abbreviation", "Text" })
				.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
			var sourceValues = new Dictionary<Source, List<KeyValuePair<string, string>>>();
			foreach (var record in _tables.Citations.OrderBy(c => c.Sequence))
			{
				if (record.Exclude && !Options.ExcludedCitations)
					continue;
				if (!Sources.TryGetValue(record.SourceId, out Source? source))
					continue;
				var citation = new Citation(source);
				if (!sourceValues.TryGetValue(source, out var values))
				{
					values = names.Select(n => new KeyValuePair<string, string>(n, source.Parts[n])).Where(p => p.Value.Length > 0).ToList();
					sourceValues[source] = values;
				}
				foreach (var value in values)
					citation.Parts[value.Key] = value.Value;
				string detail = Text(record.Detail);
				citation.Parts["Page"] = detail;
				citation.Parts["CD"] = detail;
				SetElement(citation.Parts, elementsByGroup[29], detail);
				SetElement(citation.Parts, elementsByGroup[30], record.Reference);
				SetElement(citation.Parts, elementsByGroup[31], Text(record.Memo));
				char type = record.CitedType.Length > 0 ? char.ToUpperInvariant(record.CitedType[0]) : ' ';
				var key = (type, record.CitedRecord);
				if (!Citations.TryGetValue(key, out var list))
					Citations[key] = list = new List<Citation>();
				list.Add(citation);
				CitationsById[record.RecordId] = citation;
			}
		}

		/// <summary>
		/// Gets the citations of a record: 'E' events, 'N' names, 'F' relationships, 'P' places.
		/// </summary>
		public IEnumerable<Citation> GetCitations(char type, int record)
		{
			return Citations.TryGetValue((type, record), out var list) ? list : Enumerable.Empty<Citation>();
		}

		private static void SetElement(NamedParts parts, IEnumerable<SourceElementRecord> elements, string value)
		{
			if (value.Length == 0)
				return;
			foreach (var element in elements)
				parts[Unbracket(element.Element)] = value;
		}

		private static string Unbracket(string element) => element.Trim().TrimStart('[').TrimEnd(']').Trim();
		#endregion

		#region Exhibits
		/// <summary>
		/// Makes an exhibit for each I record and links it to the person, tag, source, citation or
		/// place it belongs to. An exhibit with a file is external; one with only internal text is a
		/// text exhibit. Relative file names (with either separator) are taken from the project folder.
		/// </summary>
		private void ConvertExhibits()
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(_projectFilePath)) ?? ".";
			foreach (var record in _tables.Exhibits.OrderBy(e => e.Sort))
			{
				string file = new[] { record.ImageFile, record.VideoFile, record.AudioFile, record.TextFile }.FirstOrDefault(f => !string.IsNullOrWhiteSpace(f))?.Trim() ?? string.Empty;
				Exhibit exhibit;
				if (file.Length > 0)
				{
					file = FolderSet.NormalizeSeparators(file);
					string path = Path.IsPathRooted(file) ? file : Path.Combine(folder, file);
					var type = record.ImageFile.Trim().Length > 0 ? ExhibitType.Image : Exhibit.GetTypeFromFileName(file);
					exhibit = type == ExhibitType.Image ? new ImageExhibit(record.ExhibitId) { RawFilePath = path } : new Exhibit(record.ExhibitId, type);
					exhibit.FilePath = path;
				}
				else if (record.Text.Length > 0)
				{
					exhibit = new Exhibit(record.ExhibitId, ExhibitType.Text) { IsExternal = false };
				}
				else
				{
					continue;
				}
				exhibit.Title = record.Caption.Length > 0 ? Text(record.Caption) : record.Name;
				if (exhibit is ImageExhibit image)
					image.ShortTitle = record.Name;
				exhibit.RawNote = exhibit.IsExternal ? record.Description : record.Text;
				exhibit.Note = Text(exhibit.RawNote);
				exhibit.IsPrimary = record.PersonId != 0 ? record.Primary : null;

				if (record.PersonId != 0 && PersonConverter.GetPerson(record.PersonId) is Person person)
					exhibit.AddReferer(person);
				if (record.EventId != 0 && PersonConverter.GetEvent(record.EventId) is Tag tag)
					exhibit.AddReferer(tag);
				if (record.SourceId != 0 && Sources.TryGetValue(record.SourceId, out Source? source))
					exhibit.AddReferer(source);
				if (record.CitationId != 0)
				{
					if (CitationsById.TryGetValue(record.CitationId, out Citation? citation))
						exhibit.AddReferer(citation);
				}
				if (record.PlaceId != 0 && Places.TryGetValue(record.PlaceId, out Place? place))
					exhibit.AddReferer(place);
				Database.Exhibits.Add(exhibit);
			}
		}
		#endregion

		/// <summary>
		/// User-visible ID numbers are used as IDs when every record has its own; otherwise the
		/// internal record numbers are.
		/// </summary>
		public static bool UseRefIds(IEnumerable<int> refIds)
		{
			var seen = new HashSet<int>();
			foreach (int id in refIds)
			{
				if (id <= 0 || !seen.Add(id))
					return false;
			}
			return true;
		}

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);
	}
