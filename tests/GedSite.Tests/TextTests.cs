/*
 * Checks text helpers: English indefinite articles with a fallback for other languages, and
 * renaming of an old strings key. It also covers adjusting sentence starts and ends in a
 * StringBuilder, paging by group keys, turning keywords into sentence templates, and GENDEX name
 * formatting. Entry and PageLog feed the group pager. PageLog records each page's bounds,
 * neighbouring pages and items as one string, so a single assertion checks the whole layout.
 */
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
		// The handler takes the following words and a fallback article; for "fr" the result equals
		// the "un" passed in.
		IndefiniteArticleHandler en = IndefiniteArticle.GetHandler("en-gb");
		Assert.Equal("an", en("apple tree", "?"));
		// "university" takes "a" and "hour" takes "an", so the choice follows the sound, not the
		// first letter.
		Assert.Equal("a", en("university", "?"));
		Assert.Equal("an", en("hour", "?"));
		// Stop words and "-ing" words get no article.
		Assert.Equal("", en("the farm", "?"));
		Assert.Equal("", en("living", "?"));
		Assert.Equal("un", IndefiniteArticle.GetHandler("fr")("arbre", "un"));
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
	public void SentenceStartIsTrimmedAndCapitalized()
	{
		// Leading spaces are trimmed and the first letter inside the anchor is capitalized while
		// the markup stays.
		var sb = new StringBuilder("  <a href=\"x\">john</a> was born");
		new StartOfSentence(true).AdjustSentenceStart(sb);
		Assert.Equal("<a href=\"x\">John</a> was born", sb.ToString());
		sb = new StringBuilder(" he died");
		// With a false constructor argument and CapitalizeFirstLetter off, the text, leading space
		// included, is left as it was.
		new StartOfSentence(false) { CapitalizeFirstLetter = false }.AdjustSentenceStart(sb);
		Assert.Equal(" he died", sb.ToString());
	}

	[Fact]
	public void SentenceEndPunctuationIsPlacedByParenAndQuoteRules()
	{
		// The first string lists separators that a sentence end replaces; the second lists ending
		// punctuation.
		var before = new EndOfSentence(",;:", ".!?");
		var after = new EndOfSentence(",;:", ".!?") { PeriodAndParen = EndOfSentence.PeriodPosition.After, PeriodAndQuote = EndOfSentence.PeriodPosition.After };

		// The trailing comma and spaces are removed before the period is added.
		var sb = new StringBuilder("He lived in Boston,  ");
		before.AddEndingText(sb, ".");
		Assert.Equal("He lived in Boston.", sb.ToString());

		// With the Before position the period goes inside the closing quote.
		sb = new StringBuilder("He said \"yes\"");
		before.AddEndingText(sb, ".");
		Assert.Equal("He said \"yes.\"", sb.ToString());

		// With the After position the period goes outside the closing parenthesis.
		sb = new StringBuilder("born (1900)");
		after.AddEndingText(sb, ".");
		Assert.Equal("born (1900).", sb.ToString());

		// "\0" adds nothing but moves existing punctuation to the side asked for.
		sb = new StringBuilder("He said \"yes.\" ");
		after.AddEndingText(sb, "\0");
		Assert.Equal("He said \"yes\".", sb.ToString());

		sb = new StringBuilder("born 1900. ");
		// The citation marker follows the existing period and the trailing space is dropped.
		new EndOfSentenceForCitations(",;:", ".!?").AddEndingText(sb, "<sup>1</sup>");
		Assert.Equal("born 1900.<sup>1</sup>", sb.ToString());
	}

	private sealed class Entry : IPagerByGroupsKey
	{
		public Entry(string key) => GroupKey = key;
		public string GroupKey { get; }
	}

	/// <summary>
	/// Pages hold 4 items with a reserve of 2. PageStart opens an entry "page:first-last prevP
	/// nextN key:" and RenderItem appends each key to the latest entry; 0 for prev or next means
	/// there is no such page.
	/// </summary>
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
		// The keys at indices 0 to 8 are a a a b c c c c c. Page 1 holds 0-2, page 2 is full with
		// 3-6, and page 3 holds 7-8.
		var items = "a a a b c c c c c".Split(' ').Select(k => new Entry(k));
		new PagerByGroups<Entry>(items, log, System.Globalization.CultureInfo.InvariantCulture).RenderCollection();
		// "b" would start with one place left (reserve 2), so it opens page 2; "c" runs on to page 3.
		Assert.Equal(new[] { "1:0-2 prev0 next2 a:aaa", "2:3-6 prev1 next3 b:bccc", "3:7-8 prev2 next0 c:cc" }, log.Pages);

		// PagerByGrouping pages by group key in ascending order (2, 4, 7) whatever the input
		// order, and gives 0 for the page after the last.
		var grouped = new PagerByGrouping<int>(new[] { 7, 2, 4 }.GroupBy(n => n));
		Assert.Equal((2, 7, 2, 7, 0), (grouped.FirstPage, grouped.LastPage, grouped.PreviousPage(4), grouped.NextPage(4), grouped.NextPage(7)));
	}

	[Fact]
	public void KeywordsBecomeOptionalSentenceGroups()
	{
		// Each keyword becomes its own optional <...> group. The place group carries the [+:, ]
		// separator that joins it to what comes before.
		Assert.Equal("<[T:D:NP]><[+:, ][T:L:NP:NS]>", GedSite.Variables.KeywordVariables.ConvertKeywordsToSentence("date place"));
		// Keyword matching ignores case, as "Sentence" gives [SENTENCE].
		Assert.Equal("[SENTENCE]", GedSite.Variables.KeywordVariables.ConvertKeywordsToSentence("Sentence"));
		// Two spaces leave an empty keyword between them, which is rejected.
		Assert.Throws<ArgumentException>(() => GedSite.Variables.KeywordVariables.ConvertKeywordsToSentence("date  place"));
	}

	[Fact]
	public void GendexNamesSkipEmptyPartsWithTheirSeparators()
	{
		var parts = new NamedParts { ["Given"] = "John", ["Nickname"] = "Jack", ["PreSurname"] = "van", ["Surname"] = "Dyke", ["Suffix"] = "Jr" };
		// The constructor strings fill in a missing surname ("_____") and a missing given name
		// ("?"), as the empty-parts case shows.
		var gendex = new FormatNameForGendex("_____", "?");
		// The default format reads: given, nickname in quotes and parentheses, presurname, surname
		// between slashes, then a comma and the suffix.
		Assert.Equal("John (\"Jack\") van /Dyke/, Jr", gendex.Format(parts));
		// The sorting form puts presurname and surname first, then given and suffix, with the
		// nickname last.
		Assert.Equal("van Dyke, John, Jr (\"Jack\")", gendex.Format(parts, PartsFormatType.SortTogetherAlphabetically));
		Assert.Equal("? /_____/", gendex.Format(new NamedParts()));
	}
}
