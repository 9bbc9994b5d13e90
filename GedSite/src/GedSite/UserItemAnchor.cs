/*
 * Writes a named anchor for this item. The name comes from the item.anchor-name setting. The same
 * name is registered against the parent page's href so other content can link to it.
 */
using CalnoVia.Html;
using CalnoVia.Properties;
using System.Xml;

namespace GedSite
{
	public sealed class UserItemAnchor : UserItem, IAnchorSource
	{
		public UserItemAnchor(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base (oc, pc, element, id)
		{
		}

		public override void EmitContent(Page page, HtmlBuilder html)
		{
			html.Append(_oc.Anchors.GetAnchorHtml(Name));
		}

		public void AddAnchors(AnchorManager anchors, string parentHRef)
		{
			anchors.Add(Name, parentHRef);
		}

		public string Name
		{
			get { return _pc.File.GetValueString(_valueElement, "item.anchor-name"); }
		}
	}
}
