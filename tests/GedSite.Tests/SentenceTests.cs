/*
 * Drives the sentence engine of an OutputContext over the sample GEDCOM and over a converted TMG
 * project, comparing the text it writes with expected strings. NewOutputContext loads the sample
 * into the shared static Database when needed and builds settings from the sample's gsfile.
 * Sentence pushes the subject, sets the tag on the dispatcher's variable context, formats a parsed
 * template, then pops the subject. The tests cover groups, alternatives, separators, keyword
 * columns, text codes, TMG role sentences and mixed script content.
 */
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Utility;
using GedSite.Gedcom;
using Xunit;

namespace GedSite.Tests;

/// <summary>
/// Sentences of tags over the sample GEDCOM, through the output context's parser, sentence
/// dispatcher and formatter.
/// </summary>
[Collection("Database")]
public class SentenceTests
{
	static string SampleFolder => Path.Combine(SampleSite.RepoFolder, "samples");

	static OutputContext NewOutputContext()
	{
		string samples = SampleFolder;
		// Reloads only when Database holds another file, so consecutive tests reuse the loaded
		// sample; the Database collection keeps xUnit from running these tests in parallel with
		// others that replace it.
		if (Database.FilePath != Path.Combine(samples, "sample.ged"))
			GedcomLoader.Load(Path.Combine(samples, "sample.ged"), "from-file");
		// With person links off, names come out as plain text, which the expected strings rely on.
		return new OutputContext(NewPropertiesContext()) { NoPersonLinks = true };
	}

	static PropertiesContext NewPropertiesContext()
	{
		// Definitions come from the Runtime folder beside the test build, settings from the
		// sample's gsfile, whose path is also the base path.
		var folders = new FolderSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime"));
		var file = new PropertyFile(Path.Combine(SampleFolder, "sample.gsfile"));
		return new PropertiesContext(file, new PropertyDefinitions(folders.GetFilePath(@"Properties\definitions.xml")),
			new GedSitePaths { BasePath = file.FilePath }, folders);
	}

	static string Sentence(OutputContext oc, Person subject, Tag tag, string template)
	{
		// The variable context is shared across calls, so the tag is set and LastNamed cleared
		// each time; the push and pop leave the subject stack as it was.
		oc.SubjectPush(subject);
		var vc = oc.SentenceDispatcher.VariableContext;
		vc.Tag = tag;
		vc.LastNamed = null;
		var sb = new StringBuilder();
		oc.FormatSentence(oc.Parser.ParseFormat(template), sb);
		oc.SubjectPop();
		return sb.ToString();
	}

	[Fact]
	public void TagSentenceWithGroupsAlternativesAndSeparators()
	{
		var oc = NewOutputContext();
		Person john = Database.People[1];
		Person william = Database.People[3];
		// Angle-bracket groups drop out when their codes give nothing, and "|" picks the
		// alternative: John has no parents, so ", parents unknown" is written, while William's
		// parents fill the first branch.
		const string template = "[S:N] was born< [D]>< [L:IN]>< to [S:FATHER:N] and [S:MOTHER:N]|, parents unknown><[+:, ][M:Cause]>[STOP]";

		Assert.Equal("John Smith was born on 12 Mar 1850 in Springfield, Sangamon, Illinois, USA, parents unknown.",
			Sentence(oc, john, john.Birth, template));
		Assert.Equal("William Henry Smith Jr. was born in 1876 in Springfield, Sangamon, Illinois, USA to John Smith and Mary Jones.",
			Sentence(oc, william, william.Birth, template));
		// A failed note group leaves the full stop outside the date's closing bracket.
		Person anna = Database.People[4];
		Assert.Equal("Anna Smith death 1960 (in the spring of 1960).",
			Sentence(oc, anna, anna.Death, oc.File.GetValueString("format.default-sentence")));
		// The separator is written only after text: a table cell of a date and a place.
		Assert.Equal("3 Nov 1920, Springfield, Sangamon, Illinois, USA",
			Sentence(oc, john, john.Death, "<[D:NP]><[+:, ][L:NP]>"));
		Assert.Equal("Oak Ridge Cemetery, Springfield, Sangamon, Illinois, USA",
			Sentence(oc, john, john.Burial, "<[M:Note]><[+:, ][L:NP]>"));
		// A continued sentence gets no period; the pronoun follows the gender.
		Assert.Equal("his occupation: Blacksmith",
			Sentence(oc, john, john.Tags.First(t => t.TagType.SourceTag == "OCCU" || t.TagType.Name == "Occupation"), "[CONTINUATION][S:PP:NS] occupation: [M:Value]"));

		// Table cells from column keywords.
		string Cell(Person subject, Tag tag, string keywords) => Sentence(oc, subject, tag, GedSite.Variables.KeywordVariables.ConvertKeywordsToSentence(keywords));
		Assert.Equal("12 Mar 1850, Springfield, Sangamon, Illinois, USA", Cell(john, john.Birth, "date place"));
		Assert.Equal("1876, 1950, John Smith", Cell(william, william.Birth, "year-birth year-death father"));
		Assert.Equal("Smith, William H. Jr.", Cell(william, william.Birth, "name-rev-mi"));
		// Age columns are read from the birth and death, not from the row's tag.
		Assert.Equal("70 | 70 years", Cell(john, john.Birth, "age-death") + " | " + Cell(john, john.Birth, "age-ad"));
		Assert.Equal("", Cell(john, john.Birth, "age-l"));

		// Free text: text codes are replaced, words in brackets that are no codes stay.
		oc.SetProperty("parish", "St Mary's");
		Assert.Equal("See John Smith of St Mary's [see note], [UNKNOWN].",
			oc.ResolveTextCodes("See [PERSON:T:1] of [VARIABLE:parish] [see note], [UNKNOWN]."));
	}

	[Fact]
	public void TmgSentencesNameTheCurrentPrincipalAndTheOtherWithMemoPartPlaceAndPeriod()
	{
		using var project = new TmgTestProject();
		var pc = NewPropertiesContext();
		var tmg = new CalnoVia.TMG.Project(project.PjcPath, 1, "en-us", "en-us", new CalnoVia.TMG.HtmlPrinterCodes(), pc, OutputContext.GetDateFormatterContext(pc));
		tmg.LoadTables(false);
		// The assertions read Database.People after Convert, so the converted project is what
		// these sentences run over.
		tmg.Convert();
		var oc = new OutputContext(pc) { NoPersonLinks = true };
		Tag marriage = Database.People[1].GetFamiliesWhereParent().Single().Marriage;
		string Tmg(int id)
		{
			var sb = new StringBuilder();
			oc.SubjectPush(Database.People[id]);
			oc.SentenceDispatcher.VariableContext.Tag = marriage;
			// The participant entry of the person is passed along, so the principal (2) and the
			// witness (3) get different sentences for the same marriage.
			oc.FormatSentence(oc.SentenceItems.GetItems(Database.People[id], marriage, marriage.Participants.Get(Database.People[id])), sb);
			oc.SubjectPop();
			return sb.ToString();
		}

		Assert.Equal("Mary Brown and John Smith married circa 1880 in Springfield, Kent, England at St Mary's.", Tmg(2));
		Assert.Equal("Ann Smith witnessed the marriage of John Smith and Mary Brown.", Tmg(3));
	}

	[Fact]
	public void MixedContentRendersValuesAndScripts()
	{
		var oc = NewOutputContext();
		var html = new CalnoVia.Html.HtmlBuilder();
		// Text holding <%= %> or <%$ %> blocks is evaluated and returns true, while plain script
		// text returns false.
		Assert.True(oc.Mixer.EmitContent(html, "<b><%= 1 + 2 %></b> <%$ language.site-language %>", "test.js"));
		Assert.Equal("<b>3</b> en-us", html.ToString());
		Assert.False(oc.Mixer.EmitContent(new CalnoVia.Html.HtmlBuilder(), "var x = 1;", "plain.js"));
	}
}
