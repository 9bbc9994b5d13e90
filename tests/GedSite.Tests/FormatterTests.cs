using System.Text;
using CalnoVia.Scripting;
using CalnoVia.VariableFormatter;
using Xunit;

namespace GedSite.Tests;

public class FormatterTests
{
	/// <summary>
	/// Answers variables from a table; a name not in it emits nothing.
	/// </summary>
	sealed class TableDispatcher(Dictionary<string, string> values) : IVariableDispatcher, IVariableHandler
	{
		public object AppContext => null;
		public void SetAppContext(object obj) { }
		public int HandlerCount => values.Count;
		public ITextHandler TextHandler => null;
		public bool UsePartHandler { get; set; }
		public void RegisterHandler(string code, Type handlerType) { }
		public IVariableHandler GetItemHandler(FormatterContext context, string parameters) => this;
		public ISwitchHandler GetSwitchHandler(FormatterContext context, EmitSwitchStart emitter) => null;
		public IVariableHandler Handler => this;
		public bool IncludePrefix { get; set; }
		public bool Emit(FormatterContext context, string parameters)
		{
			if (!values.TryGetValue(parameters, out var value) || value.Length == 0)
				return false;
			context.StringBuilder.Append(value);
			return true;
		}
	}

	static string Format(Parser parser, string template, Dictionary<string, string> values, bool removeEscapes = true)
	{
		var sb = new StringBuilder("> ");
		new Formatter(PunctuationHandlerFactory.GetHandler("en")).Format(new TableDispatcher(values), parser.ParseFormat(template), sb, removeEscapes);
		return sb.ToString();
	}

	[Fact]
	public void GroupsAlternativesAndEscapes()
	{
		var values = new Dictionary<string, string> { ["S:N"] = "John Smith", ["D:WP"] = "in 1850", ["R:Child:+"] = "Ann" };
		const string template = @"[S:N] was born< [D:WP]>< at [L:IN]>< \<[M:Note]\>|, no note>, <[R:Child:2+] had children|[R:Child:+] had a child|none>, C:\temp\x.";

		Assert.Equal(@"> John Smith was born in 1850, no note, Ann had a child, C:\temp\x.", Format(new Parser(), template, values));
		// Escapes stay when asked; an inner group failing does not fail the outer one.
		Assert.Equal(@"> a \<b\> c", Format(new Parser(), @"a <\<b\> <[X]>>c", values, removeEscapes: false));
		// A failed variable outside any group loses only its own text.
		Assert.Equal("> x y", Format(new Parser(), "x [X] y", values));

		Assert.Equal("<>", Assert.Throws<UnbalancedException>(() => new Parser().ParseFormat("a <[S:N]")).Message);
		Assert.Equal("[]", Assert.Throws<UnbalancedException>(() => new Parser().ParseFormat("a [S:N")).Message);
		Assert.IsAssignableFrom<ParserException>(new UnsupportedException("x"));
	}

	[Fact]
	public void TextCodesParserKeepsWordsThatAreNotCodes()
	{
		var values = new Dictionary<string, string> { ["PERSON:12:John"] = "<a>John</a>" };
		Assert.Equal("> See [see note], <a>John</a> and [AVERYLONGWORDWITHOUTCOLON] <b>",
			Format(new GedSiteTextCodesParser(), "See [see note], [PERSON:12:John] and [AVERYLONGWORDWITHOUTCOLON] <b>", values));
	}

	[Fact]
	public void CodeAndParametersSplitsAtUnescapedColons()
	{
		var cp = new CodeAndParameters(@"T:D\:x:NP");
		Assert.Equal("T", cp.Code);
		cp.Reset(cp.Parameters);
		Assert.Equal(@"D\:x", cp.Code);
		cp.Reset(cp.Parameters);
		Assert.Equal("NP", cp.Code);
		cp.Reset(cp.Parameters);
		Assert.Equal("", cp.Code);
	}

	[Fact]
	public void MixedContentSplitsIntoItems()
	{
		var items = new MixedContent("<p><%= Page.Title %></p>\n<% if (x) { %>y<% } %><%$ theme.color %>", "layout.htm").ToList();

		Assert.Equal(
			[MixedContentItemType.Literal, MixedContentItemType.EqualTextScript, MixedContentItemType.Literal,
			 MixedContentItemType.TextScript, MixedContentItemType.Literal, MixedContentItemType.TextScript, MixedContentItemType.Value],
			items.Select(i => i.ItemType));
		Assert.Equal("Page.Title", items[1].ToString());
		Assert.Equal(" if (x) { ", items[3].ToString());
		Assert.Equal("theme.color", items[6].ToString());
		Assert.Equal("layout.htm, line 2", items[3].Name);
		Assert.Equal(MixedContentItemType.Expression, MixedContentItemType.TextScript);
		Assert.Throws<FormatException>(() => new MixedContent("a <% b", "x").ToList());
	}
}
