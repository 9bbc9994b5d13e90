using System.Text;
using System.Xml;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using Xunit;

namespace GedSite.Tests;

public class TextTests
{
	[Fact]
	public void IndefiniteArticleFollowsEnglishRulesAndFallsBackElsewhere()
	{
		IndefiniteArticleHandler en = IndefiniteArticle.GetHandler("en-gb");
		Assert.Equal("an", en("apple tree", "?"));
		Assert.Equal("a", en("university", "?"));
		Assert.Equal("an", en("hour", "?"));
		// Stop words and "-ing" words get no article.
		Assert.Equal("", en("the farm", "?"));
		Assert.Equal("", en("living", "?"));
		Assert.Equal("un", IndefiniteArticle.GetHandler("fr")("arbre", "un"));
	}

	[Fact]
	public void ComparisonAndCaseRules()
	{
		Assert.True("Index.HTM".EndsWithIgnoreCase(".htm"));
		Assert.True(((string?)null).EqualsIgnoreCase(null));
		Assert.False(((string?)null).StartsWithIgnoreCase("a"));
		Assert.True("004.005.009".LessThan("004.006.002"));
		Assert.False("004.006.002".LessThan("002"));
		Assert.True("404".IsAllDigits());
		Assert.False("".IsAllDigits());
		Assert.False("4a".IsAllDigits());
		Assert.Equal("  hello World", "  Hello World".LowercaseFirstNonSpace());
		Assert.Equal("Roadmap", "roadmap".Capitalize());
		Assert.Equal("Red Pin", new LowerCaseFollowingLetter(string.Empty, false).ChangeCase("RED PIN"));
		// An escaped bracket is passed over.
		Assert.Equal(5, @"a\[b [c]".IndexOfNonEscaped('[', 0));
		Assert.Equal(("a", "b:c", 2), "a:b:c".SplitAt(':'));
		Assert.Equal((@"a\:b", "c", 2), @"a\:b:c".SplitAt(':', '\\'));
		Assert.Equal(("Child", "", 1), "Child".SplitAt("||"));
	}

	[Fact]
	public void WrappingPrefixesAndDelimiters()
	{
		Assert.Equal(" class=\"x\"", "x".Wrap(" class=\"", "\""));
		Assert.Equal("", "".Wrap("(", ")"));
		Assert.Equal("/sub", "sub".Wrap("/"));
		Assert.Equal("", ((string?)null).Prefix("&amp;key="));
		Assert.Equal(" gs-x", "gs-x".Prefix(' '));
		Assert.Equal("a,b", "a".AppendWithDelimiter(",", "b"));
		Assert.Equal("b", "".AppendWithDelimiter(",", "b"));
		var sb = new StringBuilder();
		sb.AppendWithDelimiter(' ', "one").AppendWithDelimiter(' ', "").AppendWithDelimiter(' ', "two");
		Assert.Equal("one two", sb.ToString());
		var emit = new StringBuilder();
		var e = new Emit(emit);
		e.Append(", ", "skipped-prefix");
		string d = e.Append(", ", " ", "", "", "");
		d = e.Append(d, " ", "(", "Dr", ")");
		Assert.Equal("skipped-prefix, (Dr)", emit.ToString());
		Assert.Equal(" ", d);
	}

	[Fact]
	public void HtmlTagRemovalAndLineManagement()
	{
		Assert.Equal("A &amp; B - c", "<b>A</b> &amp; <i class=\"x\">B</i> - c".RemoveHtmlTags());
		Assert.True("one<BR/>two".HasLineManagementHtml());
		Assert.False("<b>bold</b>".HasLineManagementHtml());
		Assert.Equal("a &lt;b&gt; c", "a <<b>> c".ReplaceDoubleAngles());
	}

	[Fact]
	public void XmlAttributeReadsUseTheirDefaults()
	{
		var doc = new XmlDocument();
		doc.LoadXml("<p><p k='a' v='1' n='x'/><p k='b'>old</p><count>7</count></p>");
		XmlElement a = doc.DocumentElement!.SelectSingleElement("p[@k='a']")!;
		XmlElement b = doc.DocumentElement!.SelectSingleElement("p[@k='b']")!;
		Assert.Equal("d", a.GetAttributeValue("missing", "d"));
		Assert.Equal(5, a.GetAttributeInteger("n", 5));
		Assert.True(a.GetAttributeBoolean("v", false));
		Assert.False(a.GetAttributeBoolean("n", false));
		Assert.Equal("old", b.GetAttributeOrElementText("v", ""));
		Assert.Equal("1", a.GetAttributeOrElementText("v", ""));
		Assert.Equal(7, doc.DocumentElement.GetChildValueInt("count", 60));
		Assert.Equal(60, doc.DocumentElement.GetChildValueInt("per-page", 60));
		Assert.Equal("none", doc.DocumentElement.GetChildValue("title", "none"));
		Assert.Equal(0, doc.DocumentElement.GetNodeList("q").Count);
		b.SetAttribute("v", "new");
		b.RemoveTextNode();
		Assert.Equal("new", b.GetAttributeOrElementText("v", ""));
		Assert.Equal("", b.InnerText);
	}

	[Fact]
	public void StringsConverterRenamesTheOldHeadingKey()
	{
		var doc = new XmlDocument();
		doc.LoadXml("<p><p k='strings-family-explorer.children-heading' v='Children'/></p>");
		new StringsConverter().Convert(doc);
		Assert.NotNull(doc.SelectSingleElement("p/p[@k='strings-family-explorer.partners-and-children-heading']"));
	}

	[Fact]
	public void PluralAndZeroOrOneForms()
	{
		Assert.Equal("changes", "change" + 2.Plural("s"));
		Assert.Equal("change", "change" + 1.Plural("s"));
		Assert.Equal("changes", "change" + 0.Plural("s"));
		Assert.Equal("1", true.ZeroOrOne());
		Assert.Equal("0", OtherExtensions.ZeroOrOne(false));
	}

	[Fact]
	public void SentenceStartIsTrimmedAndCapitalized()
	{
		var sb = new StringBuilder("  <a href=\"x\">john</a> was born");
		new StartOfSentence(true).AdjustSentenceStart(sb);
		Assert.Equal("<a href=\"x\">John</a> was born", sb.ToString());
		sb = new StringBuilder(" he died");
		new StartOfSentence(false) { CapitalizeFirstLetter = false }.AdjustSentenceStart(sb);
		Assert.Equal(" he died", sb.ToString());
	}

	[Fact]
	public void SentenceEndPunctuationIsPlacedByParenAndQuoteRules()
	{
		var before = new EndOfSentence(",;:", ".!?");
		var after = new EndOfSentence(",;:", ".!?") { PeriodAndParen = EndOfSentence.PeriodPosition.After, PeriodAndQuote = EndOfSentence.PeriodPosition.After };

		var sb = new StringBuilder("He lived in Boston,  ");
		before.AddEndingText(sb, ".");
		Assert.Equal("He lived in Boston.", sb.ToString());

		sb = new StringBuilder("He said \"yes\"");
		before.AddEndingText(sb, ".");
		Assert.Equal("He said \"yes.\"", sb.ToString());

		sb = new StringBuilder("born (1900)");
		after.AddEndingText(sb, ".");
		Assert.Equal("born (1900).", sb.ToString());

		// "\0" adds nothing but moves existing punctuation to the side asked for.
		sb = new StringBuilder("He said \"yes.\" ");
		after.AddEndingText(sb, "\0");
		Assert.Equal("He said \"yes\".", sb.ToString());

		sb = new StringBuilder("born 1900. ");
		new EndOfSentenceForCitations(",;:", ".!?").AddEndingText(sb, "<sup>1</sup>");
		Assert.Equal("born 1900.<sup>1</sup>", sb.ToString());
	}

	private sealed class Entry : IPagerByGroupsKey
	{
		public Entry(string key) => GroupKey = key;
		public string GroupKey { get; }
	}

	private sealed class PageLog : IPagedItemHandler<Entry>
	{
		public readonly List<string> Pages = new();
		public int ItemsPerPage => 4;
		public int Reserve => 2;
		public void CollectionStart(IPager<Entry> pager, IEnumerable<Entry> collection) { }
		public void CollectionEnd(IPager<Entry> pager, IEnumerable<Entry> collection) { }
		public void PageStart(IPager<Entry> pager, IEnumerable<Entry> collection, int pageNumber, int firstItem, int lastItem)
			=> Pages.Add($"{pageNumber}:{firstItem}-{lastItem} prev{pager.PreviousPage} next{pager.NextPage} {pager.Item.GroupKey}:");
		public void PageEnd(IPager<Entry> pager, IEnumerable<Entry> collection, int pageNumber, int firstItem, int lastItem) { }
		public void RenderItem(IPager<Entry> pager, IEnumerable<Entry> collection, Entry item) => Pages[Pages.Count - 1] += item.GroupKey;
	}

	[Fact]
	public void PagesKeepGroupStartsOffFullPagesAndGroupsMayRunOn()
	{
		var log = new PageLog();
		var items = "a a a b c c c c c".Split(' ').Select(k => new Entry(k));
		new PagerByGroups<Entry>(items, log, System.Globalization.CultureInfo.InvariantCulture).RenderCollection();
		// "b" would start with one place left (reserve 2), so it opens page 2; "c" runs on to page 3.
		Assert.Equal(new[] { "1:0-2 prev0 next2 a:aaa", "2:3-6 prev1 next3 b:bccc", "3:7-8 prev2 next0 c:cc" }, log.Pages);

		var grouped = new PagerByGrouping<int>(new[] { 7, 2, 4 }.GroupBy(n => n));
		Assert.Equal((2, 7, 2, 7, 0), (grouped.FirstPage, grouped.LastPage, grouped.PreviousPage(4), grouped.NextPage(4), grouped.NextPage(7)));
	}

	[Fact]
	public void KeywordsBecomeOptionalSentenceGroups()
	{
		Assert.Equal("<[T:D:NP]><[+:, ][T:L:NP:NS]>", GedSite.Variables.KeywordVariables.ConvertKeywordsToSentence("date place"));
		Assert.Equal("[SENTENCE]", GedSite.Variables.KeywordVariables.ConvertKeywordsToSentence("Sentence"));
		Assert.Throws<ArgumentException>(() => GedSite.Variables.KeywordVariables.ConvertKeywordsToSentence("date  place"));
	}

	[Fact]
	public void GendexNamesSkipEmptyPartsWithTheirSeparators()
	{
		var parts = new NamedParts { ["Given"] = "John", ["Nickname"] = "Jack", ["PreSurname"] = "van", ["Surname"] = "Dyke", ["Suffix"] = "Jr" };
		var gendex = new FormatNameForGendex("_____", "?");
		Assert.Equal("John (\"Jack\") van /Dyke/, Jr", gendex.Format(parts));
		Assert.Equal("van Dyke, John, Jr (\"Jack\")", gendex.Format(parts, PartsFormatType.SortTogetherAlphabetically));
		Assert.Equal("? /_____/", gendex.Format(new NamedParts()));
	}
}
