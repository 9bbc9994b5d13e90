/*
 * Converts one person-field column of a list of people into a lop-pi property element. The field
 * label is mapped to a key, with None treated as Name. AdjustNameField then refines the name key
 * using the name-format and name-option settings of the enclosing list-of-people element.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite.SDF
{
    internal class ItemLoPPersonField : IUserItemConverter
    {
        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = gsParent.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string field = ssElement.GetChildValue("field", "");
            // A field of None is treated as Name, so the column shows the name, which is later
            // refined by the name format.
            if (field.Equals("None"))
            {
                field = "Name";
            }
            field = PropertyMaps.TransformEnum(field, "Name:name:Given Name:given-name:Surname:surname:Gender:gender:Father:father:Mother:mother:Birth Date:date-birth:Birth Year:year-birth:Death Date:date-death:Death Year:year-death:Last Edited:date-last-edited", "");
            string customReferenceValue = string.Empty;
            // A Reference field becomes a manual column whose value is the reference attribute
            // template; every other field leaves lop-pi.value empty.
            if (field.Equals("Reference"))
            {
                field = "manual";
                customReferenceValue = "[S:ATTRIBUTE:Reference]";
            }
            
            field = AdjustNameField(ssElement, field);
            return new PropertyElement(owner, "lop-pi",
                new PropertyElement(owner, "panel.column-heading", title),
                new PropertyElement(owner, "lop-pi.field", field),
                new PropertyElement(owner, "lop-pi.value", customReferenceValue)).Element;
        }

        /// <summary>
        /// Refines only the name key, and only when this element sits under a subitems element
        /// whose parent has t equal to LoP; otherwise the field comes back unchanged. The four
        /// results are: Surname, Given with Full Name gives name-reversed; Surname, Given with any
        /// other option gives name-rev-mi; any other format with Full Name keeps name; and any
        /// other format with any other option gives name-middle-initials.
        /// </summary>
        private static string AdjustNameField(XmlElement ssElement, string field)
        {
            if (!field.Equals("name"))
            {
                return field;
            }

            if (ssElement.ParentNode is XmlElement subItems)
            {
                if (!subItems.Name.Equals("subitems"))
                {
                    return field;
                }

                if (subItems.ParentNode is XmlElement lopItem)
                {
                    if (!lopItem.GetAttribute("t").Equals("LoP"))
                    {
                        return field;
                    }

                    bool isSurnameFirst = lopItem.GetChildValue("name-format", "").Equals("Surname, Given");
                    bool isFullName = lopItem.GetChildValue("name-option", "").Equals("Full Name");
                    if (isSurnameFirst)
                    {
                        if (isFullName)
                        {
                            return "name-reversed";
                        }
                        else
                        {
                            return "name-rev-mi";
                        }
                    }
                    else
                    {
                        if (isFullName)
                        {
                            return "name";
                            
                        }
                        else
                        {
                            return "name-middle-initials";
                        }
                    }
                }
            }
            
            return field;
        }
    }
}
