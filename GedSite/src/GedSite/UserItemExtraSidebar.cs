using System.Xml;
using CalnoVia.Html;
using CalnoVia.Properties;
using JetBrains.Annotations;

namespace GedSite
{
	/// <summary>
	/// Adds resolved user text to the page sidebar; it produces no HTML at the item's own position.
	/// </summary>
	public sealed class UserItemExtraSideBar : UserItem
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="UserItemExtraSideBar" /> class.
		/// </summary>
		/// <param name = "oc">The Output Context.</param>
		/// <param name = "pc">The Property Info Context.</param>
		/// <param name = "element">The XML element.</param>
		/// <param name = "id">The unique ID for this item.</param>
		public UserItemExtraSideBar([NotNull] OutputContext oc, [NotNull] PropertiesContext pc, [NotNull] XmlElement element, int id)
			: base(oc, pc, element, id)
		{ }

		/// <summary>
		///   Emits the content for this item type
		/// </summary>
		/// <param name = "page">The Output page.</param>
		/// <param name = "html">The Output Html.</param>
		public override void EmitContent(Page page, HtmlBuilder html)
		{
			var value = _pc.File.GetValueString(_valueElement, "item.text");
			// Empty text is skipped so no text codes are resolved and the page is left unchanged.
			if (!string.IsNullOrEmpty(value))
			{
				value = _oc.ResolveTextCodes(value);
				page.ExtraSideBar = page.ExtraSideBar + value;
			}
		}
	}
}
