/*
 * Tests the genealogy model and the GEDCOM loader. The areas covered are date parsing, printing
 * and ordering; ANSEL decoding and the choice of character set; how the sample file links people,
 * families, places, sources and pictures; the rule for who counts as living; criteria filters over
 * people and tags; and errors that carry the line number of a malformed file. LoadSample puts the
 * repository sample into the static Database and reuses it while it stays current. One test loads
 * a broken file on purpose and checks that the database keeps its earlier content.
 */
using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using GedSite.Gedcom;
using Xunit;

namespace GedSite.Tests;

/// <summary>
/// The genealogy model and the GEDCOM loader. The tests fill the static Database, so they run one at a time.
/// </summary>
[Collection("Database")]
public class GenealogyTests
{
	private static string SamplePath => Path.Combine(SampleSite.RepoFolder, "samples", "sample.ged");

	/// <summary>
	/// Reloads only when Database.FilePath differs from the sample path, so the first test to run,
	/// or one following a different load, pays for the load. The id is a key into Database.People.
	/// </summary>
	private static Person LoadSample(int id)
	{
		if (Database.FilePath != SamplePath)
			GedcomLoader.Load(SamplePath, "from-file");
		return Database.People[id];
	}

	[Fact]
	public void DatesWithModifiersAndRangesParsePrintAndSort()
	{
		// Format turns GEDCOM keywords into lower-case abbreviations and keeps an interpreted
		// date's phrase in parentheses. It prints a text-only date without its parentheses, keeps
		// a dual year, and writes B.C. as BC.
		Assert.Equal("12 Mar 1850", GenDateRange.Parse("12 MAR 1850").Format());
		Assert.Equal("abt. 1855", GenDateRange.Parse("ABT 1855").Format());
		Assert.Equal("bet. 1925 and 1930", GenDateRange.Parse("BET 1925 AND 1930").Format());
		Assert.Equal("from Jun 1900 to 1910", GenDateRange.Parse("FROM JUN 1900 TO 1910").Format());
		Assert.Equal("1960 (in the spring)", GenDateRange.Parse("INT 1960 (in the spring)").Format());
		Assert.Equal("about the war", GenDateRange.Parse("(about the war)").Format());
		Assert.Equal("11 Feb 1710/11", GenDateRange.Parse("11 FEB 1710/11").Format());
		Assert.Equal("44 BC", GenDateRange.Parse("44 B.C.").Format());

		GenDateRange between = GenDateRange.Parse("BET 1925 AND 1930");
		// A between range holds its second year in Date2 and still counts as regular.
		Assert.Equal(GenDateRangeType.BetweenAnd, between.RangeType);
		Assert.Equal(1930, between.Date2.Year);
		Assert.True(between.IsRegular);
		// A dual year counts as its later year, so 1710/11 gives 1711. An impossible day such as
		// 32 June turns the whole value into text.
		Assert.Equal(1711, GenDateRange.Parse("1710/11").Year);
		Assert.Equal(GenDateRangeType.Text, GenDateRange.Parse("32 JUN 1900").RangeType);
		Assert.False(GenDateRange.Parse("(about the war)").IsRegular);

		// Patterns: GEDCOM modifier keywords for a run of A; a missing part leaves out its text.
		Assert.Equal("Mar 1850", GenDateRange.Parse("MAR 1850").Format(new GenDateFormat("AAA d MMM yyy")));
		// Each end of the range keeps its own precision: the first end prints with a day, the
		// second with only a year.
		Assert.Equal("BET 2 Mar 1925 AND 1930", GenDateRange.Parse("BET 2 MAR 1925 AND 1930").Format(new GenDateFormat("AAA d MMM yyy")));
		Assert.Equal("1850-03-12", GenDateRange.Parse("12 MAR 1850").Format(new GenDateFormat("yyyy-MM-dd")));

		// Ordering puts the empty date first, then the text-only one, then dated values by time,
		// with 44 BC ahead of every AD year. Within 1850, BEF comes before the bare year, which
		// comes before a full date, which comes before AFT. The year 1851 comes last.
		string[] sorted = new[] { "AFT 1850", "1851", "12 MAR 1850", "(text)", "BEF 1850", "1850", "44 B.C.", "" }
			.OrderBy(GenDateRange.Parse).ToArray();
		Assert.Equal(new[] { "", "(text)", "44 B.C.", "BEF 1850", "1850", "12 MAR 1850", "AFT 1850", "1851" }, sorted);
	}

	[Fact]
	public void AnselDiacriticsDecode()
	{
		byte[] bytes = [(byte)'M', 0xE8, (byte)'u', (byte)'l', (byte)'l', (byte)'e', (byte)'r', (byte)' ', 0xE2, (byte)'e', 0xF0, (byte)'c', (byte)' ', 0xA5, 0xB2, 0xC3];
		Assert.Equal("Müller éç Æø©", AnselDecoder.Decode(bytes));

		// The header's CHAR decides how the file is read.
		string text = "0 HEAD\n1 CHAR ANSEL\n0 @I1@ INDI\n1 NAME Jos\u00E2e /G\u00E2omez/\n";
		// Each char is cast to one byte, so the file holds raw single-byte codes rather than UTF-8
		// sequences.
		byte[] file = text.Select(c => (byte)c).ToArray();
		string decoded = new GedcomReader().Decode(file, "from-file");
		Assert.Contains("José /Gómez/", decoded);
		// A forced character set wins over the header.
		Assert.DoesNotContain("José", new GedcomReader().Decode(file, "ascii"));
	}

	[Fact]
	public void SampleLoadsAndFamiliesLinkParentsAndChildrenBothWays()
	{
		Person john = LoadSample(1);
		Assert.Equal(6, Database.People.Count);
		Assert.Equal(2, Database.Families.Count);
		Assert.Equal(2, Database.Sources.Count);
		Assert.Equal("GedSite sample", Database.SourceApplication);

		// Family 1 has persons 1 and 2 as father and mother, with children 3 and 4 in that order.
		// A child's Families includes the family, but GetFamiliesWhereParent leaves it out.
		Person mary = Database.People[2], william = Database.People[3], anna = Database.People[4];
		Family family = Database.Families[1];
		Assert.Equal(ParticipantCode.Father, family.Participants.Get(john)!.Code);
		Assert.Equal(ParticipantCode.Mother, family.Participants.Get(mary)!.Code);
		Assert.Equal(new[] { william, anna }, family.Children.ToArray());
		Assert.Same(john, william.Father);
		Assert.Same(mary, anna.Mother);
		Assert.Contains(family, john.GetFamiliesWhereParent());
		Assert.Contains(family, william.Families);
		Assert.DoesNotContain(family, william.GetFamiliesWhereParent());
		Assert.Same(mary, family.Participants.GetSpouseOf(john)!.Person);
		// The child's participant carries its own label for the link to the father, read here as
		// "adopted".
		Assert.Equal("adopted", family.Participants.Get(anna)!.LabelFather);

		// The marriage is in both spouses' tags; the witness takes part as a witness.
		TagEvent marriage = family.Marriage!;
		Assert.Contains(marriage, john.Tags);
		Assert.Contains(marriage, mary.Tags);
		Assert.Same(mary, marriage.Participants.GetOtherPrincipal(john)!.Person);
		TagEvent marriage2 = Database.Families[2].Marriage!;
		Assert.Contains(marriage2, anna.Tags);
		Assert.False(marriage2.Participants.Get(anna)!.IsPrincipal);
		Assert.Equal("Witness", marriage2.Participants.Get(anna)!.Role);

		// Names, places, citations, the note and the picture.
		Assert.Equal("William Henry Smith Jr.", william.Name.Format());
		// Place parts are joined with a comma and a space. The longitude is compared to four
		// decimal places.
		Assert.Equal("Springfield, Sangamon, Illinois, USA", john.Birth!.Place!.Format());
		Assert.True(john.Birth.Place.HasLatLong);
		Assert.Equal(-89.6436, john.Birth.Place.LatLong.Longitude, 4);
		Assert.Equal("Springfield Parish Register", john.Birth.Citations[0].Source!.Title);
		Assert.Equal("Sangamon County Archives", john.Birth.Citations[0].Repository!.Parts["Name"]);
		// The note is held as a tag event of type Note, and its Memo text keeps the line break
		// from the file.
		Assert.Contains("for more than forty years.\nHe was", john.Tags.OfType<TagEvent>().Single(t => t.TagType.Name == "Note").Memo["Text"]);
		// The single exhibit is a primary image that exists on disk and is read as 48 pixels wide.
		ImageExhibit photo = Assert.IsType<ImageExhibit>(Assert.Single(john.Exhibits));
		Assert.True(photo.IsPrimary);
		Assert.True(photo.FileExists());
		Assert.Equal(48, photo.Width());
		// The record's change date includes a time of day, so its depth is Time.
		Assert.Equal(DateDepth.Time, john.ChangeDate.Depth);
	}

	[Fact]
	public void PersonLivingFollowsDeathAndTheHundredYearRule()
	{
		Person robert = LoadSample(6);
		Assert.True(robert.Living);                         // born 1950, no death
		Assert.False(Database.People[1].Living);            // has a death
		Assert.False(Database.People[3].Living);            // death "AFT 1950"

		Person old = new Person(100);
		// A birth 101 years before the current year puts the person past the hundred-year limit,
		// so the person is not living even without a death.
		old.Birth = new TagEvent(new GenTagType("Birth", TagGroup.Birth, "Birth")) { Date = new GenDateRange(DateTime.Now.Year - 101, 0, 0) };
		Assert.False(old.Living);

		// Nothing dated: living when a close relative is living by their dates.
		Person undated = new Person(101);
		// The family links the undated person as child of person 6, who is living by birth date.
		// The family is also added to the undated person's Families.
		Family family = new Family(50);
		family.Participants.Add(new Participant(undated, ParticipantCode.Child, true, null));
		family.Participants.Add(new Participant(robert, ParticipantCode.Father, true, null));
		undated.Families.Add(family);
		Assert.True(undated.Living);
		// A person with no dates and no relatives is not living.
		Assert.False(new Person(102).Living);
	}

	[Fact]
	public void CriteriaTermsPickTheRightPeople()
	{
		LoadSample(1);
		// Wraps the fragment in a criteria-tree element and calls Database.ResetCriteria before
		// building each filter. It then returns, in database order, the IDs of the people the term
		// accepts.
		List<int> Pick(string xml)
		{
			XmlDocument doc = new();
			doc.LoadXml("<p k=\"criteria-tree\">" + xml + "</p>");
			Database.ResetCriteria();
			CriteriaTerm term = CriteriaTree.GetFilter(null!, doc.DocumentElement);
			return Database.People.Where(term.Evaluate).Select(p => p.ID).ToList();
		}

		// An empty tree accepts everyone.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Pick(""));
		Assert.Equal(new[] { 2, 4, 5 }, Pick("<p k=\"criteria-person-gender\"><p k=\"criteria.gender\" v=\"F\"/></p>"));
		// The value female-or-male accepts all six people.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Pick("<p k=\"criteria-person-gender\"><p k=\"criteria.gender\" v=\"female-or-male\"/></p>"));
		// With item.enabled set to 0, the gender term is ignored and everyone passes.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Pick("<p k=\"criteria-person-gender\"><p k=\"item.enabled\" v=\"0\"/><p k=\"criteria.gender\" v=\"F\"/></p>"));
		Assert.Equal(new[] { 6 }, Pick("<p k=\"criteria-person-living\"/>"));
		// operator-not inverts the term, so the result is everyone except person 6.
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Pick("<p k=\"criteria-person-living\"><p k=\"criteria.operator-not\" v=\"1\"/></p>"));
		// Ancestors of person 6 with spouses included give 1, 2, 3 and 5.
		Assert.Equal(new[] { 1, 2, 3, 5 }, Pick("<p k=\"criteria-ancestor-of\"><p k=\"criteria.subject\" v=\"6\"/><p k=\"criteria.include-spouses\" v=\"1\"/></p>"));
		Assert.Equal(new[] { 3, 4, 6 }, Pick("<p k=\"criteria-descendant-of\"><p k=\"criteria.subject\" v=\"1\"/></p>"));
		// An or of three terms: person 6 by id, plus a place containing either "wales" or
		// "zürich". The result is 2, 4 and 6.
		Assert.Equal(new[] { 2, 4, 6 }, Pick("<p k=\"criteria-and-or\"><p k=\"criteria.operator-boolean\" v=\"or\"/>"
			+ "<p k=\"criteria-person-id\"><p k=\"criteria-person-id.operator\" v=\"eq\"/><p k=\"criteria.count-numeric\" v=\"6\"/></p>"
			+ "<p k=\"criteria-tag-place\"><p k=\"criteria-tag-place.operator\" v=\"contains\"/><p k=\"criteria-tag-place.comparand\" v=\"wales\"/></p>"
			+ "<p k=\"criteria-tag-place\"><p k=\"criteria-tag-place.operator\" v=\"contains\"/><p k=\"criteria-tag-place.comparand\" v=\"zürich\"/></p></p>"));
		// Only the occupation tag type is selected, which picks persons 1 and 3.
		Assert.Equal(new[] { 1, 3 }, Pick("<p k=\"criteria-event-tag-type\"><p k=\"item.tag-filter-type\" v=\"selected\"/>"
			+ "<p k=\"item.tag-filter-event-list\"><item k=\"db.tag-type-occupation\"/></p></p>"));

		// Tag criteria pick tags: John's events of the birth, marriage, death and burial groups.
		XmlDocument set = new();
		// accept-names 0 keeps name tags out, so only event tags reach the bmdb-only filter.
		set.LoadXml("<p k=\"tag-set\"><p k=\"criteria.accept-events\" v=\"1\"/><p k=\"criteria.accept-names\" v=\"0\"/><p k=\"criteria-tree-events\">"
			+ "<p k=\"criteria-event-tag-type\"><p k=\"item.tag-filter-type\" v=\"bmdb-only\"/></p></p></p>");
		TagPredicateCriteria predicate = new(null!, set.DocumentElement!);
		Person john = Database.People[1];
		// The filter is given person 1's own participant, taken from the name tag, as the subject.
		Participant subject = john.Name.Participants.Get(john)!;
		Assert.Equal(new[] { "Birth", "Burial", "Death", "Marriage" }, john.Tags.Where(t => predicate.Filter(subject, t)).Select(t => t.TagType.Name).OrderBy(n => n));
	}

	[Fact]
	public void AMalformedLineIsReportedWithItsLineNumber()
	{
		LoadSample(1);
		string path = Path.Combine(SampleSite.NewFolder("malformed"), "malformed.ged");
		File.WriteAllText(path, "0 HEAD\n1 CHAR UTF-8\n0 @I1@ INDI\nNAME John /Smith/\n0 TRLR\n");
		GedcomException error = Assert.Throws<GedcomException>(() => GedcomLoader.Load(path, "from-file"));
		Assert.Equal(4, error.LineNumber);
		Assert.Contains("line 4", error.Message);
		// The database is left as it was.
		Assert.Equal(6, Database.People.Count);

		// A level-2 line directly under a level-0 record skips a level, and the error is reported
		// on its third line.
		File.WriteAllText(path, "0 HEAD\n0 @I1@ INDI\n2 NAME John /Smith/\n");
		Assert.Equal(3, Assert.Throws<GedcomException>(() => GedcomLoader.Load(path, "from-file")).LineNumber);
		File.Delete(path);
	}
}
