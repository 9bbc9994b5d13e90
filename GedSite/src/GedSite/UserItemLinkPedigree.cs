/*
 * Renders a list entry linking to the dynamic pedigree page for a chosen person. GetHRef builds
 * the link from the pedigree page's file name, the person id and a generation count, and both
 * EmitContent and GetUrl use it.
 */
using System.Xml;

using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;

namespace GedSite
{
    public sealed class UserItemLinkPedigree : UserItem
    {
        #region Constructors

        public UserItemLinkPedigree(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
			ListItem = true;
        }

        #endregion

		#region Methods

		public override void EmitContent(Page page, HtmlBuilder html)
		{
			int id = _pc.File.GetValueInt(_valueElement, "item.id", false);

			string href = GetHRef(id);
			// When no pedigree file name is set, GetHRef returns empty and this item writes
			// nothing.
			if (string.IsNullOrEmpty(href))
			{
				return;
			}

            // The anchor markup is taken back through the scraper and re-added as a list entry
            // with its description.
            var scraper = new CalnoVia.Text.StringBuilderScraper(html.StringBuilder);
            html.TagOpenStart(HtmlTag.A).AttributeHRef(href).TagOpenEnd();
			html.Append(GetTitle());
			html.TagClose();
            string linkText = scraper.Scrape();
			string linkDescription = _pc.File.GetValueString(_valueElement,
				"item.description");
			html.ListBuilder.Add(linkText, linkDescription);
		}

	    private string GetHRef(int id)
	    {
	        string name = UserItemDynamicPedigree.GetFileName(_pc);
	        if (name.IsNullOrEmpty())
	        {
                return string.Empty;
	        }

	        int generationCount = _pc.File.GetValueInt(_valueElement, "item.dyn-ped-generations", false);
	        // The ampersand is written as &amp; because the href is placed directly into HTML. The
	        // id and generation count are passed as query values.
	        string href = $"../up/{name}?p={id}&amp;g={generationCount}";
	        return href;
	    }

        public override string GetUrl()
		{
			int id = _pc.File.GetValueInt(_valueElement,
				"item.id", false);
			return GetHRef(id);
		}

		#endregion
    }
}
