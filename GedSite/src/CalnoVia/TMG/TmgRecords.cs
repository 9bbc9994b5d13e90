using XBaseReader;

namespace CalnoVia.TMG;

	/// <summary>
	/// A record of the TMG person ($): one row per person.
	/// </summary>
	internal sealed class PersonRecord
	{
		[XBaseColumn(Field = "PER_NO", Index = 0)] public int PersonId { get; set; }
		[XBaseColumn(Field = "FATHER", Index = 1)] public int Father { get; set; }
		[XBaseColumn(Field = "MOTHER", Index = 2)] public int Mother { get; set; }
		[XBaseColumn(Field = "LAST_EDIT", Index = 3)] public DateTime? LastEdit { get; set; }
		[XBaseColumn(Field = "DSID", Index = 4)] public int Dsid { get; set; }
		[XBaseColumn(Field = "REF_ID", Index = 5)] public int RefId { get; set; }
		[XBaseColumn(Field = "REFERENCE", Index = 6)] public string Reference { get; set; } = "";
		[XBaseColumn(Field = "SEX", Index = 9)] public string Sex { get; set; } = "";
		[XBaseColumn(Field = "LIVING", Index = 10)] public string Living { get; set; } = "";
		[XBaseColumn(Field = "BIRTHORDER", Index = 11)] public string BirthOrder { get; set; } = "";
		[XBaseColumn(Field = "MULTIBIRTH", Index = 12)] public string MultiBirth { get; set; } = "";
		[XBaseColumn(Field = "ADOPTED", Index = 13)] public string Adopted { get; set; } = "";
		[XBaseColumn(Field = "ANCE_INT", Index = 14)] public string AncestorInterest { get; set; } = "";
		[XBaseColumn(Field = "DESC_INT", Index = 15)] public string DescendantInterest { get; set; } = "";
		[XBaseColumn(Field = "FLAG1", Index = 16)] public string Flag1 { get; set; } = "";
		[XBaseColumn(Field = "FLAG2", Index = 17)] public string Flag2 { get; set; } = "";
		[XBaseColumn(Field = "FLAG3", Index = 18)] public string Flag3 { get; set; } = "";
		[XBaseColumn(Field = "FLAG4", Index = 19)] public string Flag4 { get; set; } = "";
		[XBaseColumn(Field = "FLAG5", Index = 20)] public string Flag5 { get; set; } = "";
		[XBaseColumn(Field = "FLAG6", Index = 21)] public string Flag6 { get; set; } = "";
		[XBaseColumn(Field = "FLAG7", Index = 22)] public string Flag7 { get; set; } = "";
		[XBaseColumn(Field = "FLAG8", Index = 23)] public string Flag8 { get; set; } = "";
		[XBaseColumn(Field = "FLAG9", Index = 24)] public string Flag9 { get; set; } = "";
		[XBaseColumn(Field = "FLAG10", Index = 25)] public string Flag10 { get; set; } = "";
		[XBaseColumn(Field = "FLAG11", Index = 26)] public string Flag11 { get; set; } = "";
		[XBaseColumn(Field = "FLAG12", Index = 27)] public string Flag12 { get; set; } = "";
		[XBaseColumn(Field = "FLAG13", Index = 28)] public string Flag13 { get; set; } = "";
		[XBaseColumn(Field = "FLAG14", Index = 29)] public string Flag14 { get; set; } = "";
		[XBaseColumn(Field = "FLAG15", Index = 30)] public string Flag15 { get; set; } = "";
		[XBaseColumn(Field = "FLAG16", Index = 31)] public string Flag16 { get; set; } = "";
		[XBaseColumn(Field = "FLAG17", Index = 32)] public string Flag17 { get; set; } = "";
		[XBaseColumn(Field = "FLAG18", Index = 33)] public string Flag18 { get; set; } = "";
		[XBaseColumn(Field = "FLAG19", Index = 34)] public string Flag19 { get; set; } = "";
		[XBaseColumn(Field = "FLAG20", Index = 35)] public string Flag20 { get; set; } = "";

		/// <summary>
		/// Gets the value of a flag column of this person (a user flag FLAGn or a built-in flag such as
		/// SEX or LIVING), or null when the record has no such column.
		/// </summary>
		public string? GetFlagValue(string field)
		{
			return _columns.TryGetValue(field, out var property) ? property.GetValue(this)?.ToString() : null;
		}

		private static readonly Dictionary<string, System.Reflection.PropertyInfo> _columns = typeof(PersonRecord).GetProperties()
			.Select(p => (Property: p, Column: (XBaseColumnAttribute?)Attribute.GetCustomAttribute(p, typeof(XBaseColumnAttribute))))
			.Where(p => p.Column != null)
			.ToDictionary(p => p.Column!.Field, p => p.Property, StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>
	/// A record of the TMG name (N): each row is a name tag of a person.
	/// </summary>
	internal sealed class NameRecord
	{
		[XBaseColumn(Field = "NPER", Index = 0)] public int PersonId { get; set; }
		[XBaseColumn(Field = "ALTYPE", Index = 1)] public int TagTypeId { get; set; }
		[XBaseColumn(Field = "PRIMARY", Index = 2)] public bool Primary { get; set; }
		[XBaseColumn(Field = "NNOTE", Index = 3)] public string Memo { get; set; } = "";
		[XBaseColumn(Field = "RECNO", Index = 4)] public int RecordId { get; set; }
		[XBaseColumn(Field = "SENTENCE", Index = 5)] public string Sentence { get; set; } = "";
		[XBaseColumn(Field = "NDATE", Index = 6)] public string Date { get; set; } = "";
		[XBaseColumn(Field = "SRTDATE", Index = 7)] public string SortDate { get; set; } = "";
		[XBaseColumn(Field = "DSID", Index = 8)] public int Dsid { get; set; }
		[XBaseColumn(Field = "STYLEID", Index = 9)] public int StyleId { get; set; }
		[XBaseColumn(Field = "SRNAMEDISP", Index = 10)] public string SurnameFirstDisplay { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG name dictionary (ND) or place dictionary (PD): the unique part strings, shared by all data sets.
	/// </summary>
	internal sealed class DictionaryRecord
	{
		[XBaseColumn(Field = "UID", Index = 0)] public int Uid { get; set; }
		[XBaseColumn(Field = "VALUE", Index = 1)] public string Value { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG name part type (NPT) or place part type (PPT).
	/// </summary>
	internal sealed class PartTypeRecord
	{
		[XBaseColumn(Field = "ID", Index = 0)] public int Id { get; set; }
		[XBaseColumn(Field = "VALUE", Index = 1)] public string Value { get; set; } = "";
		[XBaseColumn(Field = "TYPE", Index = 2)] public int Type { get; set; }
		[XBaseColumn(Field = "DSID", Index = 4)] public int Dsid { get; set; }
		[XBaseColumn(Field = "TEMPLATE", Index = 5)] public string Template { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG name part value (NPV) or place part value (PPV): which dictionary string fills which part of a name or place.
	/// </summary>
	internal sealed class PartValueRecord
	{
		[XBaseColumn(Field = "RECNO", Index = 0)] public int RecordId { get; set; }
		[XBaseColumn(Field = "UID", Index = 1)] public int Uid { get; set; }
		[XBaseColumn(Field = "TYPE", Index = 2)] public int Type { get; set; }
		[XBaseColumn(Field = "ID", Index = 3)] public int PartTypeId { get; set; }
		[XBaseColumn(Field = "DSID", Index = 4)] public int Dsid { get; set; }
	}

	/// <summary>
	/// A record of the TMG event (G): a tag with its type, principals, date, place and memo.
	/// </summary>
	internal sealed class EventRecord
	{
		[XBaseColumn(Field = "ETYPE", Index = 0)] public int TagTypeId { get; set; }
		[XBaseColumn(Field = "DSID", Index = 1)] public int Dsid { get; set; }
		[XBaseColumn(Field = "PER1", Index = 4)] public int Person1 { get; set; }
		[XBaseColumn(Field = "PER2", Index = 5)] public int Person2 { get; set; }
		[XBaseColumn(Field = "EDATE", Index = 6)] public string Date { get; set; } = "";
		[XBaseColumn(Field = "PLACENUM", Index = 7)] public int PlaceId { get; set; }
		[XBaseColumn(Field = "EFOOT", Index = 8)] public string Memo { get; set; } = "";
		[XBaseColumn(Field = "RECNO", Index = 9)] public int RecordId { get; set; }
		[XBaseColumn(Field = "SENTENCE", Index = 10)] public string Sentence { get; set; } = "";
		[XBaseColumn(Field = "SRTDATE", Index = 11)] public string SortDate { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG event witness (E): a participant of an event, principals included.
	/// </summary>
	internal sealed class WitnessRecord
	{
		[XBaseColumn(Field = "EPER", Index = 0)] public int PersonId { get; set; }
		[XBaseColumn(Field = "GNUM", Index = 1)] public int EventId { get; set; }
		[XBaseColumn(Field = "PRIMARY", Index = 2)] public bool Primary { get; set; }
		[XBaseColumn(Field = "WSENTENCE", Index = 3)] public string Sentence { get; set; } = "";
		[XBaseColumn(Field = "ROLE", Index = 4)] public string Role { get; set; } = "";
		[XBaseColumn(Field = "DSID", Index = 5)] public int Dsid { get; set; }
		[XBaseColumn(Field = "NAMEREC", Index = 6)] public int NameId { get; set; }
		[XBaseColumn(Field = "WITMEMO", Index = 7)] public string Memo { get; set; } = "";
		[XBaseColumn(Field = "SEQUENCE", Index = 8)] public int Sequence { get; set; }
	}

	/// <summary>
	/// A record of the TMG parent/child relationship (F).
	/// </summary>
	internal sealed class RelationshipRecord
	{
		[XBaseColumn(Field = "PRIMARY", Index = 0)] public bool Primary { get; set; }
		[XBaseColumn(Field = "CHILD", Index = 1)] public int Child { get; set; }
		[XBaseColumn(Field = "PARENT", Index = 2)] public int Parent { get; set; }
		[XBaseColumn(Field = "PTYPE", Index = 3)] public int TagTypeId { get; set; }
		[XBaseColumn(Field = "PNOTE", Index = 4)] public string Memo { get; set; } = "";
		[XBaseColumn(Field = "RECNO", Index = 5)] public int RecordId { get; set; }
		[XBaseColumn(Field = "DSID", Index = 6)] public int Dsid { get; set; }
	}

	/// <summary>
	/// A record of the TMG place (P); its parts are in the place part values.
	/// </summary>
	internal sealed class PlaceRecord
	{
		[XBaseColumn(Field = "RECNO", Index = 0)] public int RecordId { get; set; }
		[XBaseColumn(Field = "STYLEID", Index = 1)] public int StyleId { get; set; }
		[XBaseColumn(Field = "DSID", Index = 2)] public int Dsid { get; set; }
		[XBaseColumn(Field = "COMMENT", Index = 3)] public string Comment { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG name or place style (ST).
	/// </summary>
	internal sealed class StyleRecord
	{
		[XBaseColumn(Field = "STYLEID", Index = 0)] public int StyleId { get; set; }
		[XBaseColumn(Field = "ST_OUTPUT", Index = 2)] public string Output { get; set; } = "";
		[XBaseColumn(Field = "GROUP", Index = 3)] public string Group { get; set; } = "";
		[XBaseColumn(Field = "DSID", Index = 4)] public int Dsid { get; set; }
	}

	/// <summary>
	/// A record of the TMG tag type (T): label, group, role labels and sentences.
	/// </summary>
	internal sealed class TagTypeRecord
	{
		[XBaseColumn(Field = "DSID", Index = 0)] public int Dsid { get; set; }
		[XBaseColumn(Field = "ACTIVE", Index = 1)] public bool Active { get; set; }
		[XBaseColumn(Field = "ETYPENUM", Index = 2)] public int TagTypeId { get; set; }
		[XBaseColumn(Field = "ADMIN", Index = 4)] public int Admin { get; set; }
		[XBaseColumn(Field = "ETYPENAME", Index = 5)] public string Name { get; set; } = "";
		[XBaseColumn(Field = "GEDCOM_TAG", Index = 6)] public string GedcomTag { get; set; } = "";
		[XBaseColumn(Field = "TSENTENCE", Index = 7)] public string Sentence { get; set; } = "";
		[XBaseColumn(Field = "ABBREV", Index = 8)] public string Abbreviation { get; set; } = "";
		[XBaseColumn(Field = "PROPERTIES", Index = 10)] public string Properties { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG master source (M).
	/// </summary>
	internal sealed class SourceRecord
	{
		[XBaseColumn(Field = "MAJNUM", Index = 0)] public int SourceId { get; set; }
		[XBaseColumn(Field = "REF_ID", Index = 1)] public int RefId { get; set; }
		[XBaseColumn(Field = "ABBREV", Index = 2)] public string Abbreviation { get; set; } = "";
		[XBaseColumn(Field = "TITLE", Index = 3)] public string Title { get; set; } = "";
		[XBaseColumn(Field = "TYPE", Index = 4)] public int Type { get; set; }
		[XBaseColumn(Field = "TEXT", Index = 5)] public string Text { get; set; } = "";
		[XBaseColumn(Field = "INFO", Index = 6)] public string Info { get; set; } = "";
		[XBaseColumn(Field = "FFORM", Index = 7)] public string FullForm { get; set; } = "";
		[XBaseColumn(Field = "SFORM", Index = 8)] public string ShortForm { get; set; } = "";
		[XBaseColumn(Field = "BFORM", Index = 9)] public string BibliographyForm { get; set; } = "";
		[XBaseColumn(Field = "CUSTTYPE", Index = 10)] public int CustomType { get; set; }
		[XBaseColumn(Field = "DSID", Index = 11)] public int Dsid { get; set; }
	}

	/// <summary>
	/// A record of the TMG source type (A): the templates of a source category.
	/// </summary>
	internal sealed class SourceTypeRecord
	{
		[XBaseColumn(Field = "RULESET", Index = 0)] public int RuleSet { get; set; }
		[XBaseColumn(Field = "DSID", Index = 1)] public int Dsid { get; set; }
		[XBaseColumn(Field = "SOURTYPE", Index = 2)] public int SourceType { get; set; }
		[XBaseColumn(Field = "NAME", Index = 3)] public string Name { get; set; } = "";
		[XBaseColumn(Field = "FOOT", Index = 4)] public string Foot { get; set; } = "";
		[XBaseColumn(Field = "SHORT", Index = 5)] public string Short { get; set; } = "";
		[XBaseColumn(Field = "BIB", Index = 6)] public string Bibliography { get; set; } = "";
		[XBaseColumn(Field = "CUSTFOOT", Index = 7)] public string CustomFoot { get; set; } = "";
		[XBaseColumn(Field = "CUSTSHORT", Index = 8)] public string CustomShort { get; set; } = "";
		[XBaseColumn(Field = "CUSTBIB", Index = 9)] public string CustomBibliography { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG source element (U): an element name and its group number.
	/// </summary>
	internal sealed class SourceElementRecord
	{
		[XBaseColumn(Field = "RECNO", Index = 0)] public int RecordId { get; set; }
		[XBaseColumn(Field = "DSID", Index = 1)] public int Dsid { get; set; }
		[XBaseColumn(Field = "ELEMENT", Index = 2)] public string Element { get; set; } = "";
		[XBaseColumn(Field = "GROUPNUM", Index = 3)] public int GroupNumber { get; set; }
	}

	/// <summary>
	/// A record of the TMG source citation (S).
	/// </summary>
	internal sealed class CitationRecord
	{
		[XBaseColumn(Field = "RECNO", Index = 0)] public int RecordId { get; set; }
		[XBaseColumn(Field = "STYPE", Index = 1)] public string CitedType { get; set; } = "";
		[XBaseColumn(Field = "REFREC", Index = 2)] public int CitedRecord { get; set; }
		[XBaseColumn(Field = "MAJSOURCE", Index = 3)] public int SourceId { get; set; }
		[XBaseColumn(Field = "SUBSOURCE", Index = 4)] public string Detail { get; set; } = "";
		[XBaseColumn(Field = "SEQUENCE", Index = 5)] public int Sequence { get; set; }
		[XBaseColumn(Field = "CITMEMO", Index = 6)] public string Memo { get; set; } = "";
		[XBaseColumn(Field = "EXCLUDE", Index = 7)] public bool Exclude { get; set; }
		[XBaseColumn(Field = "DSID", Index = 8)] public int Dsid { get; set; }
		[XBaseColumn(Field = "CITREF", Index = 9)] public string Reference { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG repository (R).
	/// </summary>
	internal sealed class RepositoryRecord
	{
		[XBaseColumn(Field = "DSID", Index = 0)] public int Dsid { get; set; }
		[XBaseColumn(Field = "NAME", Index = 1)] public string Name { get; set; } = "";
		[XBaseColumn(Field = "RECNO", Index = 2)] public int RecordId { get; set; }
		[XBaseColumn(Field = "REF_ID", Index = 3)] public int RefId { get; set; }
		[XBaseColumn(Field = "ABBREV", Index = 4)] public string Abbreviation { get; set; } = "";
		[XBaseColumn(Field = "ADDRESS", Index = 5)] public int Address { get; set; }
		[XBaseColumn(Field = "RNOTE", Index = 6)] public string Memo { get; set; } = "";
	}

	/// <summary>
	/// A record of the TMG repository link (W): a source held by a repository.
	/// </summary>
	internal sealed class RepositoryLinkRecord
	{
		[XBaseColumn(Field = "MNUMBER", Index = 0)] public int SourceId { get; set; }
		[XBaseColumn(Field = "RNUMBER", Index = 1)] public int RepositoryId { get; set; }
		[XBaseColumn(Field = "REFERENCE", Index = 2)] public string Reference { get; set; } = "";
		[XBaseColumn(Field = "PRIMARY", Index = 3)] public bool Primary { get; set; }
		[XBaseColumn(Field = "DSID", Index = 4)] public int Dsid { get; set; }
	}

	/// <summary>
	/// A record of the TMG exhibit (I).
	/// </summary>
	internal sealed class ExhibitRecord
	{
		[XBaseColumn(Field = "IDEXHIBIT", Index = 0)] public int ExhibitId { get; set; }
		[XBaseColumn(Field = "XNAME", Index = 1)] public string Name { get; set; } = "";
		[XBaseColumn(Field = "VFILENAME", Index = 2)] public string VideoFile { get; set; } = "";
		[XBaseColumn(Field = "IFILENAME", Index = 3)] public string ImageFile { get; set; } = "";
		[XBaseColumn(Field = "AFILENAME", Index = 4)] public string AudioFile { get; set; } = "";
		[XBaseColumn(Field = "TFILENAME", Index = 5)] public string TextFile { get; set; } = "";
		[XBaseColumn(Field = "REFERENCE", Index = 6)] public string Reference { get; set; } = "";
		[XBaseColumn(Field = "TEXT", Index = 7)] public string Text { get; set; } = "";
		[XBaseColumn(Field = "DESCRIPT", Index = 8)] public string Description { get; set; } = "";
		[XBaseColumn(Field = "PRIMARY", Index = 9)] public bool Primary { get; set; }
		[XBaseColumn(Field = "DSID", Index = 10)] public int Dsid { get; set; }
		[XBaseColumn(Field = "ID_PERSON", Index = 11)] public int PersonId { get; set; }
		[XBaseColumn(Field = "ID_EVENT", Index = 12)] public int EventId { get; set; }
		[XBaseColumn(Field = "ID_SOURCE", Index = 13)] public int SourceId { get; set; }
		[XBaseColumn(Field = "ID_REPOS", Index = 14)] public int RepositoryId { get; set; }
		[XBaseColumn(Field = "ID_CIT", Index = 15)] public int CitationId { get; set; }
		[XBaseColumn(Field = "ID_PLACE", Index = 16)] public int PlaceId { get; set; }
		[XBaseColumn(Field = "CAPTION", Index = 17)] public string Caption { get; set; } = "";
		[XBaseColumn(Field = "SORTEXH", Index = 18)] public int Sort { get; set; }
	}

	/// <summary>
	/// A record of the TMG flag (C): a flag definition, whose values are in a column of the person table.
	/// </summary>
	internal sealed class FlagRecord
	{
		[XBaseColumn(Field = "FLAGLABEL", Index = 0)] public string Label { get; set; } = "";
		[XBaseColumn(Field = "FLAGFIELD", Index = 1)] public string Field { get; set; } = "";
		[XBaseColumn(Field = "FLAGVALUE", Index = 2)] public string Values { get; set; } = "";
		[XBaseColumn(Field = "SEQUENCE", Index = 3)] public int Sequence { get; set; }
		[XBaseColumn(Field = "ACTIVE", Index = 4)] public bool Active { get; set; }
		[XBaseColumn(Field = "DSID", Index = 6)] public int Dsid { get; set; }
	}

	/// <summary>
	/// A record of the TMG data set (D).
	/// </summary>
	internal sealed class DataSetRecord
	{
		[XBaseColumn(Field = "DSID", Index = 0)] public int Dsid { get; set; }
		[XBaseColumn(Field = "DSNAME", Index = 1)] public string Name { get; set; } = "";
		[XBaseColumn(Field = "DSENABLED", Index = 2)] public bool Enabled { get; set; }
		[XBaseColumn(Field = "PLACESTYLE", Index = 4)] public int PlaceStyle { get; set; }
	}
