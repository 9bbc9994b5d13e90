/*
 * Builds a temporary TMG project on disk, with dBASE-style .dbf tables and .fpt memo files holding
 * two data sets. It checks that TmgTables loads only the chosen data set and that TmgConverter
 * turns it into the static Database: people, names, events, witnesses, families, places, sources,
 * citations and exhibits. Date strings and printer codes are tested alone. TmgTestProject's
 * constructor writes every table through Table and Dispose deletes the folder, so each test opens
 * the project in a using. The collection attribute keeps these tests from running alongside others
 * that share the static Database.
 */
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.TMG;
using CalnoVia.VariableFormatter;
using Xunit;

namespace GedSite.Tests;

/// <summary>
/// Writes a small TMG project (a few tables, two data sets) with a minimal VFP table writer.
/// </summary>
internal sealed class TmgTestProject : IDisposable
{
	/// <summary>
	/// Rows with DSID 1 make data set 1: John (1), Mary (2) and their daughter Ann (3). Person 4
	/// and its rows make data set 2. The name part, style and place part type tables use DSID 0.
	/// </summary>
	public TmgTestProject()
	{
		Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs-tmg-" + Guid.NewGuid().ToString("N"))).FullName;
		PjcPath = Path.Combine(Folder, "Sample__.pjc");
		// The project file holds only a stamp section; Table writes each Sample_<suffix>.dbf
		// beside it.
		File.WriteAllText(PjcPath, "[Stamp]\r\nPjcVersion=11.0\r\n");
		// d converts to an empty date, as ConvertsTmgDatesOfEachKind asserts, so rows using it
		// carry no date.
		const string d = "100000000030000000000";
		Table("D", "DSID I4,DSNAME C20,DSENABLED L1", new object[] { 1, "First", true }, new object[] { 2, "Second", true });
		// Person 1's FLAG1 value "Y" is read back through table C, which labels FLAG1 "Printed"
		// with allowed values N and Y.
		Table("$", "PER_NO I4,FATHER I4,MOTHER I4,DSID I4,REF_ID I4,PBIRTH C30,PDEATH C30,SEX C1,LIVING C1,FLAG1 C1",
			new object[] { 1, 0, 0, 1, 1, "118500312030000000000", "119200000040000000000", "M", "N", "Y" },
			new object[] { 2, 0, 0, 1, 2, d, d, "F", "N", "N" },
			new object[] { 3, 1, 2, 1, 3, d, d, "F", "Y", "N" },
			new object[] { 4, 0, 0, 2, 1, d, d, "M", "N", "N" });
		Table("C", "FLAGLABEL C20,FLAGFIELD C10,FLAGVALUE C20,SEQUENCE I4,ACTIVE L1,FLAGID I4,DSID I4",
			new object[] { "Printed", "FLAG1", "N,Y", 1, true, 1, 1 });
		// Person 1 has a primary name (ALTYPE 10) and a non-primary variant (ALTYPE 11, RECNO 5),
		// which becomes a second TagName with surname Smyth. Each name RECNO is tied to its parts
		// through NPV rows that point at ND values and NPT part types.
		Table("N", "NPER I4,ALTYPE I4,PRIMARY L1,NNOTE M4,RECNO I4,NDATE C30,SRTDATE C30,DSID I4,STYLEID I4,SRNAMEDISP C40",
			new object[] { 1, 10, true, "", 1, d, d, 1, 0, "Smith, John" },
			new object[] { 2, 10, true, "", 2, d, d, 1, 0, "Brown, Mary" },
			new object[] { 3, 10, true, "", 3, d, d, 1, 0, "Smith, Ann" },
			new object[] { 1, 11, false, "", 5, d, d, 1, 0, "Smyth, Johnny" },
			new object[] { 4, 10, true, "", 4, d, d, 2, 0, "Other, Otto" });
		Table("ND", "UID I4,VALUE M4", new object[] { 1, "Smith" }, new object[] { 2, "John" }, new object[] { 3, "Brown" },
			new object[] { 4, "Mary" }, new object[] { 5, "Ann" }, new object[] { 6, "Smyth" }, new object[] { 7, "Johnny" },
			new object[] { 8, "Other" }, new object[] { 9, "Otto" });
		Table("NPT", "ID I4,VALUE C20,TYPE I4,DSID I4", new object[] { 1, "Surname", 5, 0 }, new object[] { 2, "Given", 3, 0 });
		Table("NPV", "RECNO I4,UID I4,TYPE I4,ID I4,DSID I4",
			new object[] { 1, 1, 5, 1, 1 }, new object[] { 1, 2, 3, 2, 1 }, new object[] { 2, 3, 5, 1, 1 }, new object[] { 2, 4, 3, 2, 1 },
			new object[] { 3, 1, 5, 1, 1 }, new object[] { 3, 5, 3, 2, 1 }, new object[] { 5, 6, 5, 1, 1 }, new object[] { 5, 7, 3, 2, 1 },
			new object[] { 4, 8, 5, 1, 2 }, new object[] { 4, 9, 3, 2, 2 });
		// The label block names role 00001 Principal and role 00002 Witness. Role 00001's template
		// follows, and the conversion test expects it as the birth role's template.
		const string sentences = "[LABELS:][RL=00001][L=ENGLISH]Principal[RL=00002][L=ENGLISH]Witness[:LABELS]" +
			"[L=ENGLISH][R=00001][P] was born <[D]> <[L]>[R=00002][W] was present at the birth of [P]";
		// Six tag types belong to data set 1 and two to data set 2. Types 80 and 81 are the parent
		// relationship types that table F refers to.
		Table("T", "DSID I4,ACTIVE L1,ETYPENUM I4,ORIGETYPE I4,ADMIN N2,ETYPENAME C20,GEDCOM_TAG C4,TSENTENCE M4,ABBREV C4,PASTTENSE C20,PROPERTIES M4",
			new object[] { 1, true, 2, 2, 4, "Birth", "BIRT", sentences, "Birt", "born", "" },
			new object[] { 1, true, 4, 4, 6, "Marriage", "MARR", "[R=00001][P] and [PO] married <[D]> <[L]>< at [M2]>[R=00002][R=3][W] witnessed the marriage of [P] and [PO]", "Marr", "married", "" },
			new object[] { 1, true, 10, 0, 1, "NAME", "NAME", "", "Name", "named", "" },
			new object[] { 1, true, 11, 0, 1, "Name-Var", "NAME", "", "NaVa", "named", "" },
			new object[] { 1, true, 80, 80, 2, "Father-Biological", "", "", "FaBi", "", "" },
			new object[] { 1, true, 81, 81, 2, "Mother-Biological", "", "", "MoBi", "", "" },
			new object[] { 2, true, 2, 2, 4, "Birth", "BIRT", "", "Birt", "born", "" },
			new object[] { 2, true, 10, 0, 1, "NAME", "NAME", "", "Name", "named", "" });
		// The birth memo mixes [ITAL:] codes, single-brace text shown only with
		// ShowSingleExcluded, and double-brace text that neither conversion shows. Event 3 has a
		// text date.
		Table("G", "ETYPE I4,DSID I4,PER1SHOW L1,PER2SHOW L1,PER1 I4,PER2 I4,EDATE C30,PLACENUM I4,EFOOT M4,RECNO I4,SENTENCE M4,SRTDATE C30",
			new object[] { 2, 1, true, false, 1, 0, "118500312030000000000", 2, "Born at [ITAL:]home[:ITAL]{ (the farm)}{{ by night}}", 1, "", d },
			new object[] { 4, 1, true, true, 1, 2, "118800000020000000000", 2, "in church||St Mary's", 2, "", d },
			new object[] { 2, 1, true, false, 3, 0, "0Easter Sunday", 2, "", 3, "", d },
			new object[] { 2, 2, true, false, 4, 0, d, 0, "", 4, "", d });
		// Six witness rows are in data set 1. On event 1, Mary's role "2" matches role 00002 and
		// gets the label Witness; Ann takes role "3" on the marriage.
		Table("E", "EPER I4,GNUM I4,PRIMARY L1,WSENTENCE M4,ROLE C5,DSID I4,NAMEREC I4,WITMEMO M4,SEQUENCE I4",
			new object[] { 1, 1, true, "", "00001", 1, 1, "", 1 },
			new object[] { 2, 1, false, "", "2", 1, 0, "", 2 },
			new object[] { 1, 2, true, "", "00001", 1, 0, "", 1 },
			new object[] { 2, 2, true, "", "00001", 1, 0, "", 2 },
			new object[] { 3, 2, false, "", "3", 1, 0, "", 3 },
			new object[] { 3, 3, true, "", "00001", 1, 0, "", 1 },
			new object[] { 4, 4, true, "", "00001", 2, 0, "", 1 });
		// Ann is linked to John through type 80 and to Mary through type 81; the test expects
		// "birth" as the father label.
		Table("F", "PRIMARY L1,CHILD I4,PARENT I4,PTYPE I4,PNOTE M4,RECNO I4,DSID I4",
			new object[] { true, 3, 1, 80, "", 1, 1 }, new object[] { true, 3, 2, 81, "", 2, 1 });
		// Place 2 uses style 1, whose template has no county, so UsePlaceStyle drops Kent from the
		// formatted place.
		Table("P", "RECNO I4,STYLEID I4,DSID I4,COMMENT M4,SHORTPLACE M4", new object[] { 2, 1, 1, "", "" });
		Table("ST", "STYLEID I4,ST_OUTPUT M4,GROUP C1,DSID I4", new object[] { 1, "[CITY], [DETAIL], [COUNTRY]", "P", 0 });
		Table("PD", "UID I4,VALUE M4", new object[] { 1, "Springfield" }, new object[] { 2, "Kent" }, new object[] { 3, "England" });
		Table("PPT", "ID I4,TYPE I4,VALUE C20,DSID I4", new object[] { 3, 3, "City", 0 }, new object[] { 4, 4, "County", 0 }, new object[] { 6, 6, "Country", 0 });
		// [AUTHOR] and [COMPILER] share group 6, and the test expects "John Clerk" for both.
		Table("U", "RECNO I4,DSID I4,ELEMENT C30,GROUPNUM N3", new object[] { 1, 1, "[TITLE]", 1 }, new object[] { 2, 1, "[AUTHOR]", 6 },
			new object[] { 3, 1, "[COMPILER]", 6 }, new object[] { 4, 1, "[CD]", 29 }, new object[] { 5, 1, "[EDITOR]", 9 });
		Table("A", "RULESET N1,DSID I4,SOURTYPE I4,NAME C20,FOOT M4,SHORT M4,BIB M4,CUSTFOOT M4,CUSTSHORT M4,CUSTBIB M4",
			new object[] { 1, 1, 7, "Book", "[AUTHOR], <[ITAL:][TITLE][:ITAL]>< ed. [EDITOR]>< [CD]>", "[COMPILER]", "", "--", "", "" });
		// Source 1 (REF_ID 5, type 7) uses the Book formats from table A. Source 2 has type 99,
		// which matches no row in A, so it formats as "Unknown Format". The asserts look both
		// sources up by REF_ID.
		Table("M", "MAJNUM I4,REF_ID I4,ABBREV C20,TITLE M4,TYPE N3,TEXT M4,INFO M4,FFORM M4,SFORM M4,BFORM M4,CUSTTYPE I4,DSID I4",
			new object[] { 1, 5, "Register", "Parish Register", 7, "", "$!&$!&$!&$!&$!&John Clerk", "", "", "", 0, 1 },
			new object[] { 2, 6, "Letter", "A letter", 99, "", "", "", "", "", 0, 1 });
		// Both citations point at event 1; the second has EXCLUDE set and is not among the birth's
		// citations.
		Table("S", "RECNO I4,STYPE C1,REFREC I4,MAJSOURCE I4,SUBSOURCE M4,SEQUENCE I4,CITMEMO M4,EXCLUDE L1,DSID I4,CITREF C10",
			new object[] { 1, "E", 1, 1, "p. 12", 1, "", false, 1, "" }, new object[] { 2, "E", 1, 1, "p. 99", 2, "", true, 1, "" });
		// Exhibit 1 belongs to person 1 and has a relative path with a backslash; exhibit 2 is a
		// text exhibit on event 1.
		Table("I", "IDEXHIBIT I4,XNAME C20,IFILENAME M4,TEXT M4,DESCRIPT M4,PRIMARY L1,DSID I4,ID_PERSON I4,ID_EVENT I4,CAPTION M4,SORTEXH I4",
			new object[] { 1, "Portrait", "photos\\john.jpg", "", "", true, 1, 1, 0, "John in 1880", 1 },
			new object[] { 2, "Letter", "", "Dear Mary", "", false, 1, 0, 1, "", 2 });
		Table("PPV", "RECNO I4,UID I4,TYPE I4,ID I4,DSID I4",
			new object[] { 2, 1, 3, 3, 1 }, new object[] { 2, 2, 4, 4, 1 }, new object[] { 2, 3, 6, 6, 1 });
	}

	public string Folder { get; }
	public string PjcPath { get; }

	/// <summary>
	/// Writes Sample_&lt;suffix&gt;.dbf (and .fpt when a column is a memo). Columns are given as
	/// "NAME Tn" with the type letter and width.
	/// </summary>
	public void Table(string suffix, string columns, params object[][] rows)
	{
		// Each column spec "NAME Tn" is split into name, type letter and width, so "C20" gives
		// type 'C' and width 20 bytes.
		var cols = columns.Split(',').Select(c => c.Split(' ')).Select(p => (Name: p[0], Type: p[1][0], Length: int.Parse(p[1].Substring(1)))).ToList();
		string dbf = Path.Combine(Folder, "Sample_" + suffix + ".dbf");
		// The memo file is built in memory and written out only when the table has a memo column.
		var memo = new MemoryStream();
		var memoWriter = new BinaryWriter(memo);
		// The 512-byte .fpt header ends its first eight bytes with the big-endian block size 64,
		// and the zero padding fills the rest. The first memo therefore starts at block 512 / 64 =
		// 8.
		memoWriter.Write(new byte[] { 0, 0, 0, 0, 0, 0, 0, 64 });
		memoWriter.Write(new byte[504]);
		using var w = new BinaryWriter(File.Create(dbf));
		w.Write((byte)0x30);
		w.Write(new byte[] { 124, 1, 1 });
		// The record count is followed by the header length and the record length. For table D: 32
		// + 3 × 32 + 1 = 129 header bytes, and 1 + 4 + 20 + 1 = 26 bytes a record, where the
		// leading 1 is the flag byte that starts each record.
		w.Write(rows.Length);
		w.Write((ushort)(32 + cols.Count * 32 + 1));
		w.Write((ushort)(1 + cols.Sum(c => c.Length)));
		w.Write(new byte[20]);
		// Each 32-byte field descriptor holds an 11-byte zero-padded name, the type letter, 4 zero
		// bytes, the width and 15 zero bytes. A name longer than 11 ASCII bytes does not fit the
		// array.
		foreach (var c in cols)
		{
			var n = new byte[11];
			Encoding.ASCII.GetBytes(c.Name).CopyTo(n, 0);
			w.Write(n);
			w.Write((byte)c.Type);
			w.Write(new byte[4]);
			w.Write((byte)c.Length);
			w.Write(new byte[15]);
		}
		// This terminator byte is the +1 in the header length.
		w.Write((byte)0x0D);
		foreach (var row in rows)
		{
			// A space flags the record as not deleted.
			w.Write((byte)' ');
			for (int i = 0; i < cols.Count; i++)
			{
				switch (cols[i].Type)
				{
					case 'I': w.Write((int)row[i]); break;
					case 'L': w.Write((byte)((bool)row[i] ? 'T' : 'F')); break;
					case 'M':
						string text = (string)row[i];
						// An empty memo stores block 0 and adds nothing to the .fpt.
						if (text.Length == 0) { w.Write(0); break; }
						// The block number is the memo length so far divided by 64; it is always
						// whole because every block is padded to 64 bytes.
						w.Write((int)(memo.Length / 64));
						byte[] bytes = Encoding.GetEncoding(1252).GetBytes(text);
						// Block header: big-endian type 1, then the big-endian length with only
						// its low 16 bits filled, so memo text can be at most 65535 bytes.
						memoWriter.Write(new byte[] { 0, 0, 0, 1 });
						memoWriter.Write(new byte[] { 0, 0, (byte)(bytes.Length >> 8), (byte)bytes.Length });
						memoWriter.Write(bytes);
						// Padding brings the block to a multiple of 64. A 10-byte text gives 8 +
						// 10 = 18 and 46 bytes of padding; when 8 + length is already a multiple
						// of 64, the outer % 64 makes the padding 0.
						memoWriter.Write(new byte[(64 - (8 + bytes.Length) % 64) % 64]);
						break;
					// N values are right-aligned to the width and all others left-aligned, since
					// PadLeft(0) changes nothing. Nothing truncates, so every value must fit its
					// width.
					default: w.Write(Encoding.ASCII.GetBytes(Convert.ToString(row[i])!.PadLeft(cols[i].Type == 'N' ? cols[i].Length : 0).PadRight(cols[i].Length))); break;
				}
			}
		}
		if (cols.Any(c => c.Type == 'M'))
			File.WriteAllBytes(Path.ChangeExtension(dbf, ".fpt"), memo.ToArray());
	}

	/// <summary>
	/// Deleting the folder removes the project file and all tables at once.
	/// </summary>
	public void Dispose() => Directory.Delete(Folder, true);
}

[Collection("Database")]
public class TmgTests
{
	[Fact]
	public void ReadsOnlyTheChosenDataSetsRecords()
	{
		using var project = new TmgTestProject();
		var first = new TmgTables(project.PjcPath, 1);
		int steps = 0;
		// Load reports progress through the callback, and the last value it reports equals
		// kTableCount.
		first.Load(n => steps = n);
		Assert.Equal(TmgTables.kTableCount, steps);
		// Only DSID 1 rows are loaded: 4 names, 3 events, 6 witnesses and 6 tag types, matching
		// the rows written above.
		Assert.Equal(new[] { 1, 2, 3 }, first.People.Select(p => p.PersonId));
		Assert.Equal(4, first.Names.Count);
		Assert.Equal(3, first.Events.Count);
		Assert.Equal(6, first.Witnesses.Count);
		Assert.Equal(6, first.TagTypes.Count);
		Assert.Equal("Smith", first.NameDictionary[1]);
		Assert.Equal(2, first.NamePartTypes.Count);
		Assert.Equal("Y", first.People[0].GetFlagValue("FLAG1"));

		var second = new TmgTables(project.PjcPath, 2);
		second.Load(null);
		Assert.Equal(4, second.People.Single().PersonId);
		Assert.Equal("Other, Otto", second.Names.Single().SurnameFirstDisplay);
		Assert.Empty(second.Witnesses.Where(w => w.Dsid != 2));

		// DSID 0 is not in table D, and Load ends up with Dsid 1 and that data set's three people.
		var unknown = new TmgTables(project.PjcPath, 0);
		unknown.Load(null);
		Assert.Equal((1, 3), (unknown.Dsid, unknown.People.Count));
	}

	private static void Convert(TmgTestProject project, int dsid, TmgOptions? options = null)
	{
		// Loads one data set and runs a full conversion into Database with HTML printer codes and
		// en-us punctuation; when no options are passed, defaults are used.
		var tables = new TmgTables(project.PjcPath, dsid);
		tables.Load(null);
		new TmgConverter(tables, options ?? new TmgOptions(), new HtmlPrinterCodes(), new SourceDispatcher(), PunctuationHandlerFactory.GetHandler("en-us"), project.PjcPath).Convert(null);
	}

	[Fact]
	public void ConvertsPeopleNamesEventsWitnessesAndPlacesIntoTheDatabase()
	{
		using var project = new TmgTestProject();
		Convert(project, 1);
		Assert.Equal("TMG Project", Database.SourceApplication);
		Assert.Equal(3, Database.People.Count);
		Person john = Database.People[1], mary = Database.People[2], ann = Database.People[3];
		Assert.Equal(("John", "Smith", 'M'), (john.Name.Given, john.Name.Surname, john.Name.Person.Gender));
		Assert.Equal(2, john.Tags.OfType<TagName>().Count());
		Assert.Equal("Smyth", john.Tags.OfType<TagName>().Last().Surname);
		Assert.Equal("Y", john.Attributes["Printed"]);

		TagEvent birth = john.Birth!;
		// CompareTo returns 0 when the date range matches 12 March 1850 exactly.
		Assert.Equal(0, new GenDateRange(1850, 3, 12).CompareTo(birth.Date));
		Assert.Equal("Springfield, Kent, England", birth.Place!.Format());
		Assert.Equal("Born at <i>home</i>", birth.Memo[Tag.kMemoText]);
		Assert.Equal("[P] was born <[D]> <[L]>", birth.TagType.GetRoleByName("00001")!.AllTemplate.Template);
		var portrait = (ImageExhibit)john.Exhibits.Single();
		// The stored backslash path becomes a path under the project folder built with the
		// platform separator.
		Assert.Equal((Path.Combine(project.Folder, "photos", "john.jpg"), "John in 1880", (bool?)true), (portrait.FilePath, portrait.Title, portrait.IsPrimary));
		Assert.Equal((ExhibitType.Text, false, "Dear Mary"), (birth.Exhibits.Single().ExhibitType, birth.Exhibits.Single().IsExternal, birth.Exhibits.Single().Note));
		Citation citation = birth.Citations.Single();
		var footnote = new System.Text.StringBuilder();
		// The footnote comes from Book's FOOT template. The optional " ed. [EDITOR]" group drops
		// out because there is no editor, and [CD] supplies the citation's "p. 12".
		citation.FormatCustom(footnote, null!, CalnoVia.Utility.PartsFormatType.Source);
		Assert.Equal("John Clerk, <i>Parish Register</i> p. 12", footnote.ToString());
		Assert.Equal("John Clerk", Database.Sources[5].Formatter!.Format(citation.Parts, CalnoVia.Utility.PartsFormatType.ShortSource));
		Assert.Equal("Unknown Format", Database.Sources[6].Formatter!.Format(Database.Sources[6].Parts));
		Participant witness = birth.Participants.Single(p => p.Person == mary);
		Assert.Equal("Witness", birth.TagType.GetRoleByParticipant(witness)!.Label);
		Assert.Contains(birth, mary.Tags);

		Family family = john.GetFamiliesWhereParent().Single();
		Assert.Same(mary, family.Participants.GetSpouseOf(john)!.Person);
		Assert.Equal("Marriage", family.Marriage!.TagType.Name);
		// The expected roles are 00001 and 00003.
		Assert.Equal(new[] { "00001", "00003" }, family.Marriage.TagType.Roles.Select(r => r.Name));
		Assert.Equal(GenDateRangeType.Circa, family.Marriage.Date.RangeType);
		Assert.Equal(new[] { ann }, family.Children);
		Assert.Equal("birth", family.Participants.Get(ann)!.LabelFather);
		Assert.Same(john, ann.Father);
		Assert.Equal(GenDateRangeType.Text, ann.Birth!.Date.RangeType);

		// Converting again replaces the database contents, this time with place styles and
		// single-brace memo text switched on.
		Convert(project, 1, new TmgOptions { UsePlaceStyle = true, ShowSingleExcluded = true });
		Assert.Equal("Springfield, England", Database.Places[2].Format());
		Assert.Equal("Born at <i>home</i> (the farm)", Database.People[1].Birth!.Memo[Tag.kMemoText]);

		// Data set 2 has only Otto and no parent rows, so no families are built.
		Convert(project, 2);
		Assert.Equal("Other", Database.People.Single().Name.Surname);
		Assert.Empty(Database.Families);
	}

	[Fact]
	public void ConvertsTmgDatesOfEachKind()
	{
		// The assertions fix the converted fields for each string. The cases cover each range
		// kind, a dual year, a text date, the empty date, blank input, a 20-character string and a
		// malformed one.
		var exact = TmgConverter.ConvertDate("118500312030000000000");
		Assert.Equal((GenDateRangeType.Exact, 1850, 3, 12), (exact.RangeType, exact.Date1.Year, exact.Date1.Month, exact.Date1.Day));
		var dual = TmgConverter.ConvertDate("117120100130000000000");
		Assert.Equal((1712, 1, 0, "1712/13"), (dual.Date1.Year, dual.Date1.Month, dual.Date1.Day, dual.Date1.DualYear));
		var between = TmgConverter.ConvertDate("119420000051943000000");
		Assert.Equal((GenDateRangeType.BetweenAnd, 1942, 1943), (between.RangeType, between.Date1.Year, between.Date2.Year));
		Assert.Equal(GenDateRangeType.Before, TmgConverter.ConvertDate("119610924000000000001").RangeType);
		Assert.Equal(GenDateRangeType.Say, TmgConverter.ConvertDate("119000000010000000000").RangeType);
		Assert.Equal(GenDateRangeType.After, TmgConverter.ConvertDate("119000000040000000000").RangeType);
		Assert.Equal(GenDateRangeType.EitherOr, TmgConverter.ConvertDate("119000000061901000000").RangeType);
		Assert.Equal(GenDateRangeType.FromTo, TmgConverter.ConvertDate("119000000071910000000").RangeType);
		Assert.Equal(GenDateRangeType.From, TmgConverter.ConvertDate("119000000070000000000").RangeType);
		var text = TmgConverter.ConvertDate("0Third Monday in January");
		Assert.Equal((GenDateRangeType.Text, "Third Monday in January"), (text.RangeType, text.Text));
		Assert.True(TmgConverter.ConvertDate("100000000030000000000").IsEmpty);
		Assert.True(TmgConverter.ConvertDate("   ").IsEmpty);
		Assert.Equal(1900, TmgConverter.ConvertDate("11900000003000000000").Year);
		Assert.Equal(GenDateRangeType.Text, TmgConverter.ConvertDate("1abc").RangeType);
	}

	[Fact]
	public void HtmlPrinterCodesReplaceFormattingAndDropHiddenText()
	{
		var codes = new HtmlPrinterCodes();
		// Formatting codes become HTML tags, [CR:] becomes <br>, [HID:] text is removed and [URL:]
		// text becomes a link to itself.
		Assert.Equal("a <i>b</i> <b>c</b><br>d <a href=\"http://x.org\">http://x.org</a>",
			codes.Convert("a [ITAL:]b[:ITAL] [BOLD:]c[:BOLD][CR:]d[HID:]secret[:HID] [URL:]http://x.org[:URL]"));
	}
}
