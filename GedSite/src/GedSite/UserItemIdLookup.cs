/*
 * Emits a lookup box from a template file and adds a script that maps each person whose Included
 * value is Normal to their group, page and id.
 */
using System.IO;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using JetBrains.Annotations;

namespace GedSite
{
	public sealed class UserItemIdLookup : UserItem
	{
		/// <summary>
		/// Resolved against the application's base directory.
		/// </summary>
		private const string kTemplate = @"Templates\idlookup-template.htm";

		public UserItemIdLookup(OutputContext oc, PropertiesContext pc, System.Xml.XmlElement element, int id)
			: base(oc, pc, element, id)
		{ }

		/// <summary>
		/// Emits the content.
		/// </summary>
		/// <param name="page">The page.</param>
		/// <param name="html">The HTML.</param>
		public override void EmitContent(Page page, HtmlBuilder html)
		{
			html.TagOpen("div",
				HtmlUtility.GetIdAttribute(HtmlID),
				HtmlUtility.GetClassAttribute("idlookup-set", GetAlignClass("gs-item-align-", "item.align-inline").Prefix(" ") + GetClearClass("item.clear").Prefix(" ")));

			string inputTemplate = GetTemplate();
			_oc.Mixer.EmitContent(page, html, inputTemplate);

			html.TagClose();

			AdjustPage(page);
		}

		private void AdjustPage(Page page)
		{
			UserItemSiteSearch.CopySearchCss(_oc, page);

			var script = new System.Text.StringBuilder();
			// The script object is named after this item's HtmlID, so several lookups on one page
			// stay separate.
			script.Append($"<script>ss.o{HtmlID}=new SSIdLookup('{HtmlID}');");
			script.Append($"ss.o{HtmlID}.people={{");
			foreach (Person person in Database.People)
			{
				if (person.Included != PersonIncluded.Normal)
					continue;
				// Each entry reads like "12":[3,7,12], holding the id, then the group, page and id
				// again.
				script.Append('"').Append(person.ID).Append("\":[");
				PersonGroupAndPage location = _oc.PersonPageGroups.GetLocation(person.ID);
				script.Append(location.Group);
				script.Append(',').Append(location.Page);
				script.Append(',').Append(person.ID);
				script.Append("],");
			}
			// Removes the comma after the last entry.
			--script.Length;

			script.Append("};</script>");

			page.ExtraJavaScript += script.ToString();
		}

		[NotNull]
		private static string GetTemplate()
		{
			return File.ReadAllText(Path.Combine(ApplicationInformation.RtPath.BaseDirectory, kTemplate));
		}
	}
}
