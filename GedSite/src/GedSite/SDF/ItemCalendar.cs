/*
 * Converts a source calendar item into an item-calendar element with its display settings and a
 * nested item-calendar-items container. Any subitems/cal-item children are converted through the
 * SdfConverter into that container. The calendar is returned directly rather than wrapped in a
 * page.
 */
using System.Xml;
using GedSite.Gedcom;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using CalnoVia.Properties;

namespace GedSite.SDF
{
	internal sealed class ItemCalendar : IUserItemConverter
	{
		private readonly SdfConverter _sdfConverter;

		public ItemCalendar(SdfConverter sdfConverter)
		{
			_sdfConverter = sdfConverter;
		}

		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
		{
			XmlDocument doc = pc.File.DocumentElement.OwnerDocument;

			String title = ssElement.GetChildValue("title", "");
			String enabled = ssElement.GetChildValue("enabled", "");
			String showTitle = ssElement.GetChildValue("show-title", "");
			String itemCalendarRange = ssElement.GetChildValue("range", "").ToLower(); // We want 'this-month' not 'This-month'
			String itemCalendarDateFormat = ssElement.GetChildValue("date-format", "");
			String itemPageSection = ssElement.GetChildValue("ps", "");
			itemPageSection = PropertyMaps.TransformEnumIndex(itemPageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");
			// Kept as a PropertyElement so its Element can receive the converted sub-items after
			// the calendar element is built.
			PropertyElement calendarItemsElement = new PropertyElement(doc, "item-calendar-items");
			XmlElement calendarElement = new PropertyElement(doc, "item-calendar",
				new PropertyElement(doc, "item.title", title),
				new PropertyElement(doc, "item.enabled", enabled),
				new PropertyElement(doc, "item.show-title", showTitle),
				new PropertyElement(doc, "item-calendar.range", itemCalendarRange),
				new PropertyElement(doc, "item-calendar.date-format-exact", itemCalendarDateFormat),
				new PropertyElement(doc, "item.page-section", itemPageSection),
				calendarItemsElement).Element;

			// Add sub-item(s).
			XmlNodeList cals = ssElement.GetNodeList("subitems/cal-item");
			// With no cal-item nodes the items container stays empty but is still part of the
			// calendar.
			if (cals.Count > 0)
			{
				_sdfConverter.ConvertItems(pc, calendarItemsElement.Element, cals);
			}

			// Returned without AddPageForItem, so gsParent is not used here.
			return calendarElement;
		}
	}
}
