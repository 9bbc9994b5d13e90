using System.Xml;
using CalnoVia.Html;
using CalnoVia.Properties;
using JetBrains.Annotations;

namespace GedSite
{
	public sealed class UserItemHead : UserItem
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="UserItemHead" /> class.
		/// </summary>
		/// <param name = "oc">The Output Context.</param>
		///  <param name = "pc">The Property Info Context.</param>
		/// <param name = "element">The XML element.</param>
		/// <param name = "id">The unique ID for this item.</param>
		public UserItemHead(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
			: base(oc, pc, element, id)
		{ }

		/// <summary>
		///   Emits the content for this item type
		/// </summary>
		/// <param name = "page">The Output page.</param>
		/// <param name = "html">The Output Html.</param>
		public override void EmitContent(Page page, HtmlBuilder html)
		{
			var value = _pc.File.GetValueString(_valueElement, "item.text-only");
			if (!string.IsNullOrEmpty(value))
			{
				value = _oc.ResolveTextCodes(value);
				page.ExtraHead = page.ExtraHead + value;
			}
		}
	}
}
