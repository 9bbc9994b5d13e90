using CalnoVia.Html;
using CalnoVia.Scripting;
using CalnoVia.Utility;
using GedSite.ScriptLibrary;
using GedSite.Scripting;
using Xunit;

namespace GedSite.Tests;

/// <summary>
/// Scripts run under the static context stack of ScriptManager, which the sentence tests (in the
/// Database collection) use too, so these run in the same collection, one at a time.
/// </summary>
[Collection("Database")]
public class ScriptingTests
{
	static readonly FolderSet runtime = new(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime"));

	/// <summary>
	/// Renders mixed content the way a page set renders its layout: literals as they are, scripts
	/// compiled from the Runtime templates and run under a pushed context.
	/// </summary>
	static string Render(string text)
	{
		var prepareText = new PrepareWithTemplate(runtime, @"Templates\script-text-template.cs");
		var prepareEqualText = new PrepareWithTemplate(runtime, @"Templates\script-equal-text-template.cs");
		var html = new HtmlBuilder();
		ScriptManager.Context.Push(new ScriptContext(null, null, html));
		try
		{
			foreach (IMixedContentItem item in new MixedContent(text, "test.htm"))
			{
				if (item.ItemType == MixedContentItemType.StringLiteral)
				{
					item.AppendToStringBuilder(html.StringBuilder);
					continue;
				}
				IScriptText script = ScriptManager.GetTextScript(item.ToString(),
					item.ItemType == MixedContentItemType.Expression ? prepareText : prepareEqualText, item.Name);
				ScriptManager.ApplyContext(script, null);
				script.EmitHtml();
			}
		}
		finally
		{
			ScriptManager.Context.Pop();
		}
		return html.ToString();
	}

	[Fact]
	public void MixedContentScriptsCompileFromTemplatesAndRun()
	{
		Assert.Equal("<ul><li>1</li><li>2</li><li>3</li></ul> 6 x",
			Render("<ul><% foreach (var i in Enumerable.Range(1, 3)) Html.Append($\"<li>{i}</li>\"); %></ul> <%= new[] {1, 2, 3}.Sum() %> x"));

		var error = Assert.Throws<InvalidOperationException>(() => Render("<%= NoSuchName %>"));
		Assert.Contains("test.htm, line 1", error.Message);
		Assert.Contains("NoSuchName", error.Message);
	}

	[Fact]
	public void LayoutScriptFileGetsTheContextGiven()
	{
		string path = Path.Combine(Path.GetTempPath(), "gs-layout-" + Guid.NewGuid().ToString("N") + ".cs");
		File.WriteAllText(path, "public void EmitCss() { Html.Append(\".\" + CssClass + \" { color: red; }\"); }");
		try
		{
			IScriptLayout layout = ScriptManager.GetLayoutScript(path, new PrepareWithTemplate(runtime, @"Templates\layout-template.cs"));
			var html = new HtmlBuilder();
			ScriptManager.ApplyContext(layout, new ScriptContext(null, null, html));
			layout.CssClass = "gs-person";
			layout.EmitCss();
			Assert.Equal(".gs-person { color: red; }", html.ToString());
		}
		finally
		{
			File.Delete(path);
		}
	}
}
