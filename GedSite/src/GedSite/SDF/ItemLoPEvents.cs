/*
 * Converts an events column of a list of people into a lop-vi property element. Heading and output
 * templates are split into parts, paired index by index and turned into table columns. Event-only
 * tag-set filter criteria are then built and appended. When the memo operator is not None, a
 * tag-note criterion is added under the criteria-tree-events element that the filter step
 * produced, so the filter must be appended first.
 */
using System;
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.SDF
{
    internal class ItemLoPEvents : IUserItemConverter
    {
        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = gsParent.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string[] headings = LopViTemplateConverter.GetParts(ssElement.GetChildValue("heading", ""));
            string[] outputs = LopViTemplateConverter.GetParts(ssElement.GetChildValue("output", ""));
            // Only complete heading and output pairs become columns: three headings with two
            // outputs give two columns, and the extra heading is dropped.
            int partsToDo = Math.Min(headings.Length, outputs.Length);
            var columns = new PropertyElement(owner, "pe-item-tag-set-columns").Element;
            for (int i = 0; i < partsToDo; i++)
            {
                string columnHeading = LopViTemplateConverter.ConvertTemplate(headings[i]);
                string columnOutput = LopViTemplateConverter.ConvertTemplate(outputs[i]);

                // A sentence token gives the predefined value sentence and an empty manual value;
                // any other output is kept as a manual template.
                var (columnValues, columnValue) = AdjustKeyAndValue(columnOutput);
                columns.AppendChild(new PropertyElement(owner, "pe-item-tag-set-column",
                        new PropertyElement(owner, "panel.column-heading", columnHeading.Trim()),
                        new PropertyElement(owner, "panel.column-predefined-values", columnValues),
                        new PropertyElement(owner, "panel.column-value", columnValue)
                ));
            }
            
            var item = new PropertyElement(owner, "lop-vi",
                new PropertyElement(owner, "item.title", title)).Element;
            item.AppendChild(columns);

            var eventFilterCriteria = TagSetFilterConverter.ConvertTagSetFilterCriteria(new TagSetFilterConverterOptions(ItemTagGroup.ConvertTagSetFilterProperties(owner, ssElement, "lop-vi"))
            {
                EventsOnly = true,
            });
            PropertyFile.AddXmlItemsToParent(item, eventFilterCriteria);
            string memoOperator = ssElement.GetChildValue("memo-operator", "");
            string memoValue = ssElement.GetChildValue("memo-value", "");
            // The title repeats the source operator and value, for example Contains with baptism
            // gives Tag Note Contains baptism, while the operator key comes from the map.
            if (!memoOperator.Equals("None"))
            {
                string operatorValue = PropertyMaps.TransformEnum(memoOperator, "Contains:contains:Does Not Contain:not-contains:Equals:equals:Does Not Equal:not-equals:Is Empty:empty:Is Not Empty:not-empty", "");
                // This lookup depends on the criteria appended just above; without a
                // criteria-tree-events child it finds nothing to attach the note criterion to.
                var criteriaAnchor = item.SelectSingleElement("p[@k='criteria-tree-events']");
                criteriaAnchor.AppendChild(new PropertyElement(owner, "criteria-tag-note",
                    new PropertyElement(owner, "item.title", $"Tag Note {memoOperator} {memoValue}"),
                    new PropertyElement(owner, "criteria-tag-note.operator", operatorValue),
                    new PropertyElement(owner, "criteria-tag-note.comparand", memoValue)
                ).Element);
            }
            
            return item;
        }

        
        /// <summary>
        /// The sentence token is matched ignoring case, so [ss-sentence] also maps to the sentence
        /// column.
        /// </summary>
        private (string column, string value) AdjustKeyAndValue(string template)
        {
            if (template.EqualsIgnoreCase("[SS-SENTENCE]"))
            {
                return ("sentence", string.Empty);
            }
            
            return ("manual", template);
        }
    }
}
