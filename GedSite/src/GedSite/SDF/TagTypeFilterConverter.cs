/*
 * Builds a "criteria-tree-events" filter from an SDF filter element and appends it to gsElement. A
 * primary-only value of "1" selects primary tags only; any other value selects both. An
 * event-filter of "BMDB Only" adds a fixed type filter, "Selected" adds a list of tag keys taken
 * from event-types/v, and any other value adds no type filter. The method returns the new element.
 */
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Xml;
using System.Xml;

namespace GedSite.SDF
{
	internal sealed class TagTypeFilterConverter
	{
		public static XmlElement AddFilter(XmlElement ssElement, XmlElement gsElement)
		{
			XmlDocument doc = gsElement.OwnerDocument;
			string pOnly = ssElement.GetChildValue("primary-only", "");
			PropertyElement criteriaEvents = new PropertyElement(doc, "criteria-tree-events",
				new PropertyElement(doc, "criteria-tag-primary",
					new PropertyElement(doc, "item.tag-filter-primary", pOnly.Equals("1") ? "primary-only" : "both")
				)
			);
			string eFilter = ssElement.GetChildValue("event-filter", "");
			if (eFilter.Equals("BMDB Only"))
			{
				PropertyElement tagNode = new PropertyElement(doc, "criteria-event-tag-type",
					new PropertyElement(doc, "item.title", "BMDB Only"),
					new PropertyElement(doc, "item.tag-filter-type", "bmdb-only")
				);
				criteriaEvents.Element.AppendChild(tagNode.Element);
			}
			else if (eFilter.Equals("Selected"))
			{
				PropertyElement tagNode = new PropertyElement(doc, "criteria-event-tag-type",
					new PropertyElement(doc, "item.title", "Selected Event Types"),
					new PropertyElement(doc, "item.tag-filter-type", "selected")
				);
				XmlElement items = new PropertyElement(doc, "item.tag-filter-event-list").Element;
				XmlNodeList eTypes = ssElement.GetNodeList("event-types/v");
				for (int i = 0; i < eTypes.Count; i++)
				{
					// Each event type name is converted to a tag key, and the source order is
					// kept.
					items.AppendChild(new ItemElement(doc, GenTagType.GetKeyFromName(eTypes[i].InnerText)).Element);
				}
				tagNode.Element.AppendChild(items);
				criteriaEvents.Element.AppendChild(tagNode.Element);
			}

			gsElement.AppendChild(criteriaEvents);
			return criteriaEvents.Element;
		}
	}
}
