/*
 * Builds a calendar-events element holding only the title, then appends a flag filter and a
 * tag-type filter read from the same source element.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite.SDF
{
	internal sealed class ItemCalendarEvents : IUserItemConverter
	{
		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
		{
			XmlDocument doc = pc.File.DocumentElement.OwnerDocument;

			String title = ssElement.GetChildValue("title", "");

			XmlElement gsElement = new PropertyElement(doc, "item-calendar-events",
				new PropertyElement(doc, "item.title", title)).Element;

			FlagFilterConverter.AddFilter(ssElement, gsElement);
			TagTypeFilterConverter.AddFilter(ssElement, gsElement);

			return gsElement;
		}
	}
}
