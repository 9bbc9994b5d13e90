/*
 * Converts a list-of-people item and its column sub-items into a property element. Convert reads
 * the sort, date format and page section, builds the column container through ConvertColumnItems,
 * and appends that container and a flag filter to the item. It may also append a heading item to
 * gsParent as a side effect. ConvertColumnItems sends each sub-item by its type attribute to
 * ItemLoPPersonField or ItemLoPEvents, or writes a spacer, and passes its own container as their
 * parent so they take the owner document from it.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;
using System;

namespace GedSite.SDF
{
    internal class ItemLoP : IUserItemConverter
    {
        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            // Unlike most item converters here, this one takes the owner from gsParent, so
            // gsParent must belong to the document being built.
            XmlDocument owner = gsParent.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string enabled = ssElement.GetChildValue("enabled", "");
            
            string sort = ssElement.GetChildValue("sort", "by-date");
            sort = PropertyMaps.TransformEnum(sort, "By Name:by-name:By ID:by-id", "by-name");
            
            string dateFormat = ssElement.GetChildValue("date-format", "");
            
            string pageSection = ssElement.GetChildValue("ps", "");
            pageSection = PropertyMaps.TransformEnumIndex(pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");
            var columns = ConvertColumnItems(pc, owner, ssElement);
            
            var item = new PropertyElement(owner, "item-lop",
                    new PropertyElement(owner, "item.title", title),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, "item.people-sort", sort),
                    new PropertyElement(owner, "item.date-format", dateFormat),
                    new PropertyElement(owner, "item.page-section", pageSection)
                    ).Element;
            item.AppendChild(columns);
            FlagFilterConverter.AddFilter(ssElement, item);
            
            // When show-title is exactly 1, a separate heading item with the same title and
            // enabled value is appended straight to gsParent during conversion, while the list
            // item itself is only returned.
            if (ssElement.GetChildValue("show-title", "").Equals("1"))
            {
                gsParent.AppendChild(new PropertyElement(owner, "item-heading", new PropertyElement(owner, "item.title", title), new PropertyElement(owner, "item.enabled", enabled)));
            }
            
            return item;
        }

        private XmlElement ConvertColumnItems(PropertiesContext pc, XmlDocument owner, XmlElement ssElement)
        {
            XmlElement result = new PropertyElement(owner, "lop-items").Element;
            XmlNodeList subItems = ssElement.GetNodeList("subitems/lop-item");
            for (int i = 0; i < subItems.Count; i++)
            {
                // Non-element nodes are skipped, and so is any lop-item whose t attribute matches
                // none of the three cases below, so unknown column types are left out of the
                // output.
                if (subItems[i] is XmlElement columnElement)
                {
                    string columnType = columnElement.GetAttribute("t");
                    switch (columnType)
                    {
                        case "person-field":
                            var personField = new ItemLoPPersonField();
                            result.AppendChild(personField.Convert(pc, result, columnElement));
                            break;
                        case "events":
                            var events = new ItemLoPEvents();
                            result.AppendChild(events.Convert(pc, result, columnElement));
                            break;
                        case "spacer":
                            result.AppendChild(new PropertyElement(owner, "lop-sp"));
                            break;
                    }
                }
                
            }
            return result;
        }
    }
}
