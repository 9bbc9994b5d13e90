/*
 * Tests the template formatter and the parsers that feed it. Each template is parsed into a list
 * of emit items, and Format runs them through a Formatter with the English punctuation handler.
 * The values come from a dispatcher that only answers from a fixed set of named parts, so any
 * variable outside those parts fails. That failure is how the tests show the effect of
 * angle-bracket groups, bar-separated alternatives and backslash escapes. Further tests cover
 * colon splitting of variable codes and the splitting of layout text into literal and script
 * items.
 */
using System.Text;
using CalnoVia.Scripting;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;
using Xunit;

namespace GedSite.Tests;

public class FormatterTests
{
	/// <summary>
	/// Copies the values into one NamedParts set under the name "default", so only variables whose
	/// text is one of the keys resolve. Output is appended after a "&gt; " prefix, which is why
	/// every expected string starts with it.
	/// </summary>
	static string Format(Parser parser, string template, Dictionary<string, string> values, bool removeEscapes = true)
	{
		var parts = new NamedParts();
		foreach (var pair in values)
			parts[pair.Key] = pair.Value;
		var dispatcher = new PartsOnlyDispatcher();
		dispatcher.SetParts("default", parts);
		var sb = new StringBuilder("> ");
		new Formatter(PunctuationHandlerFactory.GetHandler("en")).Format(dispatcher, parser.ParseFormat(template), sb, removeEscapes);
		return sb.ToString();
	}

	[Fact]
	public void GroupsAlternativesAndEscapes()
	{
		var values = new Dictionary<string, string> { ["S:N"] = "John Smith", ["D:WP"] = "in 1850", ["R:Child:+"] = "Ann" };
		// Tracing: [L:IN] has no value, so the whole "< at [L:IN]>" group drops out. The note
		// group fails its first alternative and takes ", no note". [R:Child:2+] is absent, so the
		// second alternative prints the "R:Child:+" value. The backslashes in the closing path
		// come through unchanged.
		const string template = @"[S:N] was born< [D:WP]>< at [L:IN]>< \<[M:Note]\>|, no note>, <[R:Child:2+] had children|[R:Child:+] had a child|none>, C:\temp\x.";

		Assert.Equal(@"> John Smith was born in 1850, no note, Ann had a child, C:\temp\x.", Format(new Parser(), template, values));
		// Escapes stay when asked; an inner group failing does not fail the outer one.
		Assert.Equal(@"> a \<b\> c", Format(new Parser(), @"a <\<b\> <[X]>>c", values, removeEscapes: false));
		// A failed variable outside any group loses only its own text.
		Assert.Equal("> x y", Format(new Parser(), "x [X] y", values));

		// An unclosed group or variable throws UnbalancedException, whose message names the
		// bracket pair that was left open.
		Assert.Equal("<>", Assert.Throws<UnbalancedException>(() => new Parser().ParseFormat("a <[S:N]")).Message);
		Assert.Equal("[]", Assert.Throws<UnbalancedException>(() => new Parser().ParseFormat("a [S:N")).Message);
	}

	[Fact]
	public void FamilyHistorianTemplateMapsToVariables()
	{
		var parser = new GedSite.Variables.FamilyHistorianParser(addNoteTokens: false);
		// Known codes map to the variable names asserted below, and an unknown word becomes an
		// escaped literal. The Sex call is not among the emitted variables. The list closes with a
		// "stop" variable, and the last item is an EmitEnd.
		var items = parser.ParseFormat("{individual:GIVEN} was born< {date}>< {place}><br>{%CUR_PRIN.NAME[2]:SURNAME%} {unknown} {=Sex(%CUR_PRIN%,\"he\",\"she\")}");
		Assert.Equal(["S:N:NAMEUSED", "D:WP", "L:IN", "C:NAMES:2:N:SURNAME", @"LIT:\{unknown\}", "stop"],
			items.OfType<EmitVariable>().Select(v => v.VariableText));
		Assert.IsType<EmitEnd>(items[^1]);

		// The Sex call reads C:GENDER:RAW, so "F" picks "she". The trailing full stop is the value
		// of "stop". The place group drops out because L:IN is missing.
		var values = new Dictionary<string, string> { ["S:N:NAMEUSED"] = "John", ["D:WP"] = "in 1850", ["C:GENDER:RAW"] = "F", ["stop"] = "." };
		Assert.Equal("> John was born in 1850<br> she.", Format(parser, "{individual:GIVEN} was born< {date}>< {place}><br> {=Sex(%CUR_PRIN%,\"he\",\"she\")}", values));
		// An unknown field path or function is rejected when parsing, not when formatting.
		Assert.Throws<UnsupportedException>(() => parser.ParseFormat("{%CUR_PRIN.NOSUCH.THING%}"));
		Assert.Throws<UnsupportedException>(() => parser.ParseFormat("{=NoSuchFunction(1)}"));
	}

	[Fact]
	public void TextCodesParserKeepsWordsThatAreNotCodes()
	{
		// Only [PERSON:12:John] is replaced. The other bracketed words and the bare <b> are kept
		// exactly as written.
		var values = new Dictionary<string, string> { ["PERSON:12:John"] = "<a>John</a>" };
		Assert.Equal("> See [see note], <a>John</a> and [AVERYLONGWORDWITHOUTCOLON] <b>",
			Format(new GedSiteTextCodesParser(), "See [see note], [PERSON:12:John] and [AVERYLONGWORDWITHOUTCOLON] <b>", values));
	}

	[Fact]
	public void CodeAndParametersSplitsAtUnescapedColons()
	{
		// Each Reset to Parameters steps one field further: first "T", then "D\:x" with its
		// escaped colon kept, then "NP", then an empty code once nothing is left.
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
		// "<%=" gives an EqualTextScript, "<%" a TextScript, "<%$" a Value, and text between tags
		// a Literal. The newline sits in the third item, so the fourth item's Name reports the
		// following line of layout.htm. An unclosed "<%" throws FormatException.
		var items = new MixedContent("<p><%= Page.Title %></p>\n<% if (x) { %>y<% } %><%$ theme.color %>", "layout.htm").ToList();

		Assert.Equal(
			[MixedContentItemType.Literal, MixedContentItemType.EqualTextScript, MixedContentItemType.Literal,
			 MixedContentItemType.TextScript, MixedContentItemType.Literal, MixedContentItemType.TextScript, MixedContentItemType.Value],
			items.Select(i => i.ItemType));
		Assert.Equal("Page.Title", items[1].ToString());
		Assert.Equal(" if (x) { ", items[3].ToString());
		Assert.Equal("theme.color", items[6].ToString());
		Assert.Equal("layout.htm, line 2", items[3].Name);
		Assert.Throws<FormatException>(() => new MixedContent("a <% b", "x").ToList());
	}
}
