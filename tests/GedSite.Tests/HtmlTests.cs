/*
 * Tests the HTML builder and its helpers. Tags close in reverse order of opening, void elements
 * are written by HTML or XHTML mode, and empty attributes are left out. Setting Length back cuts
 * off output. Further tests cover linking bare addresses in text, canonical links, storing
 * preferences, image containers with lightbox and caption, and page lists shaped by their list
 * type.
 */
using CalnoVia.Html;
using Xunit;

namespace GedSite.Tests;

public class HtmlTests
{
	[Fact]
	public void NestedTagsCloseInOrderAndVoidElementsFollowTheMode()
	{
		var html = new HtmlBuilder();
		// GetClassAttribute skips the empty class between "a" and "b". AttributeStart,
		// AttributeAdd and AttributeEnd join the non-empty values with the given separator, so the
		// empty value adds nothing. In HTML mode the img gets no closing tag.
		html.TagOpen("div", HtmlUtility.GetIdAttribute("c1"), "", HtmlUtility.GetClassAttribute("a", "", "b"))
			.TagOpenStart("ul").AttributeStart("class", "x").AttributeAdd("").AttributeEnd("y", " ").TagOpenEnd()
			.Tag("li", "one")
			.TagOpenStart("img").AttributeSrc("p.jpg").TagOpenEnd()
			.TagClose()
			.TagClose();
		Assert.Equal("<div id=\"c1\" class=\"a b\"><ul class=\"x y\"><li>one</li><img src=\"p.jpg\"></ul></div>", html.ToString());

		var xhtml = new HtmlBuilder { IsXHtml = true };
		// In XHTML a void br is self-closed and its text dropped, while a script gets a closing
		// tag even when it is empty.
		xhtml.Tag("br", "ignored").TagOpen("p").Tag("script", "", HtmlUtility.GetAttribute("src", "s.js")).TagClose();
		Assert.Equal("<br /><p><script src=\"s.js\"></script></p>", xhtml.ToString());
	}

	[Fact]
	public void EmptyAttributesAreSkippedButAnEmptyTitleIsWritten()
	{
		var html = new HtmlBuilder();
		// Class, id and style are left out when empty, but an empty title is still written as
		// title="".
		html.TagOpenStart("a").AttributeClass("", " ").AttributeId("").AttributeStyle("").AttributeTitle("").TagOpenEnd().TagClose();
		Assert.Equal("<a title=\"\"></a>", html.ToString());
		Assert.Equal(string.Empty, HtmlUtility.GetClassAttribute("", " "));
		Assert.Equal(string.Empty, HtmlUtility.GetStyleAttribute(HtmlUtility.GetStyleParameter("width", "", "px")));
	}

	[Fact]
	public void LengthRollsBackToAnEarlierPoint()
	{
		var html = new HtmlBuilder();
		html.TagOpen("div");
		// Length marks a position in the output, and setting it back cuts the p and its text. The
		// p was already closed before the cut, so the remaining TagClose closes the div.
		int before = html.Length;
		html.TagOpen("p").Append("dropped").TagClose();
		html.Length = before;
		html.Append("kept").TagClose();
		Assert.Equal("<div>kept</div>", html.ToString());
	}

	[Fact]
	public void BareUrlsAndAddressesBecomeLinksButMarkupIsLeftAlone()
	{
		string Linkify(string url) => $"<a href=\"{url}\">{url}</a>";
		// Only bare URLs in plain text go through the callback, and the trailing full stop stays
		// outside the link. URLs inside an existing a element or an attribute are left as they
		// are.
		string text = ReplaceUrl.ReplaceUrls("See https://x.org/a?b=1. Or <a href=\"http://y.org\">http://y.org</a> <img src=\"http://z.org/i.png\">", Linkify);
		Assert.Equal("See <a href=\"https://x.org/a?b=1\">https://x.org/a?b=1</a>. Or <a href=\"http://y.org\">http://y.org</a> <img src=\"http://z.org/i.png\">", text);
		// A bare address becomes a mailto link, while an address already inside a link is
		// untouched.
		Assert.Equal("Mail <a href=\"mailto:ann@x.org\">ann@x.org</a>, <a href=\"mailto:bob@y.org\">Bob</a>",
			EmailReplace.ReplaceEmails("Mail ann@x.org, <a href=\"mailto:bob@y.org\">Bob</a>"));
		// With the first flag true, GetLink joins the base URL, the folder letter with its number,
		// and the file name. With the flag false it returns an empty string.
		Assert.Equal("<link rel=\"canonical\" href=\"https://s.org/g3/p1.htm\" />", new CanonicalUrl(true, "https://s.org/").GetLink("g", 3, "p1.htm"));
		Assert.Equal(string.Empty, new CanonicalUrl(false, "https://s.org").GetLink("u", "x.htm"));
	}

	[Fact]
	public void PreferencesWrittenAsXmlReadBack()
	{
		// Load returns the preferences as a p element with three children. Save copies a changed v
		// attribute back into the application settings, which the test then restores.
		var preferences = new PreferenceValues();
		var element = preferences.Load();
		Assert.Equal("preferences", element.GetAttribute("k"));
		Assert.Equal(3, element.ChildNodes.Count);
		var settings = GedSite.Properties.Settings.Default;
		string period = settings.upgrade_query_period;
		((System.Xml.XmlElement)element.SelectSingleNode("p[@k='preferences.upgrade-query-period']")!).SetAttribute("v", period + "x");
		preferences.Save(element);
		Assert.Equal(period + "x", settings.upgrade_query_period);
		settings.upgrade_query_period = period;
	}

	[Fact]
	public void ImageContainerWrapsTheLightboxLinkAndCaption()
	{
		// With scaling allowed, the container gets the width as an inline style and the img gets
		// the scale class. With the lightbox shown, the image links to the full-size file with
		// class gs-lightbox, and the caption follows in its own div.
		var image = new HtmlImage { HRef = "t.jpg", FullSizeHRef = "f.jpg", Width = 20, Height = 10, Caption = "Ann", CaptionClass = "gs-caption", ContainerClass = "gs-img", ScaleClass = "gs-img-scale" };
		var html = new HtmlBuilder { IsXHtml = true };
		image.AddContainerTag(html, new CalnoVia.Imaging.ImageOptions { AllowScaling = true, ShowLightbox = true });
		Assert.Equal("<div class=\"gs-img\" style=\"width:20px\"><a href=\"f.jpg\" class=\"gs-lightbox\">"
			+ "<img src=\"t.jpg\" width=\"20\" height=\"10\" alt=\"\" class=\"gs-img-scale\" /></a><div class=\"gs-caption\">Ann</div></div>", html.ToString());
	}

	[Fact]
	public void PageListsFollowTheListType()
	{
		var html = new HtmlBuilder();
		// The dl type writes each entry as dt and dd with gs-pg- classes and adds the extra class
		// to the list. An empty description leaves out the dd.
		UserItemListType.SetListBuilder(html, "dl", "gs-clear", "");
		html.ListBuilder.Open();
		html.ListBuilder.Add("<a href=\"a.htm\">A</a>", "about A");
		html.ListBuilder.Add("<a href=\"b.htm\">B</a>", "");
		html.ListBuilder.Close();
		Assert.Equal("<dl class=\"gs-pg-dl gs-clear\"><dt class=\"gs-pg-dt\"><a href=\"a.htm\">A</a></dt><dd class=\"gs-pg-dd\">about A</dd>"
			+ "<dt class=\"gs-pg-dt\"><a href=\"b.htm\">B</a></dt></dl>", html.ToString());

		html.Clear();
		// The div type writes one div per entry, joining the text and the description with a
		// space.
		UserItemListType.SetListBuilder(html, "div");
		html.ListBuilder.Open();
		html.ListBuilder.Add("x", "y");
		html.ListBuilder.Close();
		Assert.Equal("<div class=\"gs-pg-li\">x y</div>", html.ToString());
	}
}
