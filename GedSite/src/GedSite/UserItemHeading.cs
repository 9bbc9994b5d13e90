using System.Xml;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;
using JetBrains.Annotations;

namespace GedSite
{
	/// <summary>
	/// A user item heading.
	/// </summary>
	public sealed class UserItemHeading : UserItem, IAnchorSource
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="UserItemHeading" /> class.
		/// </summary>
		/// <param name = "oc">The Output Context.</param>
		///  <param name = "pc">The Property Info Context.</param>
		/// <param name = "element">The XML element.</param>
		/// <param name = "id">The unique ID for this item.</param>
		public UserItemHeading(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base(oc, pc, element, id)
		{ }

		/// <summary>
		/// Registers the item's named anchor and any anchors in its text under the parent page's
		/// href.
		/// </summary>
		public void AddAnchors(AnchorManager anchors, string parentHRef)
		{
			var anchorName = _pc.File.GetValueString(_valueElement, "item.anchor-name");
			if (!anchorName.IsNullOrEmpty())
				anchors.Add(anchorName, parentHRef);

			var text = _pc.File.GetValueString(_valueElement, "item.text");
			AddAnchorsFromText(anchors, parentHRef, text);
		}

		/// <summary>
		/// Emits the content.
		/// </summary>
		/// <param name="page">The page.</param>
		/// <param name="html">The HTML.</param>
		public override void EmitContent(Page page, HtmlBuilder html)
		{
			var clear = _pc.File.GetValueString(_valueElement, "item.clear");
			// Any clear value except "none" wraps the output in a div carrying that clear style,
			// and the div is closed at the end.
			if (!clear.Equals("none"))
				html.TagOpen("div", HtmlUtility.GetAttribute("style", "clear:" + clear));

			string aName = "";
			var anchorName = _pc.File.GetValueString(_valueElement, "item.anchor-name");
			if (!anchorName.IsNullOrEmpty())
				aName = _oc.Anchors.GetAnchorHtml(anchorName);

			var key = _valueElement.GetAttributeValue("k", "");
			// Only "item-heading" entries emit a heading tag; "item-text" entries emit just the
			// anchor, if any, followed by the text.
			if (key.Equals("item-heading"))
			{
				var heading = _pc.File.GetValueString(_valueElement, "item.heading-level");
				string title = GetTitle();
				// The anchor markup goes inside the heading so the link target sits on the heading
				// itself.
				if (!aName.IsNullOrEmpty())
					title = aName + title;
				html.TagOpenStart(heading);
				if (_oc.PropertiesContext.File.GetValueBoolean(_valueElement, "item.page-break", false))
					html.AttributeClass("gs-page-break");
				html.TagOpenEnd()
				.Append(title)
				.TagClose();
			}
			else if (!aName.IsNullOrEmpty())
				html.Append(aName);

			AppendTextProperty(html, "item.text");

			if (!clear.Equals("none"))
				html.TagClose();
		}
	}
}
