using System.Xml;

namespace GedSite
{
    /// <summary>
    /// The subject's web links: person attributes whose value is an http or https address, each as a
    /// link named by the attribute.
    /// </summary>
    internal sealed class PersonEntryLinks : PersonEntry
    {
        private string _label = string.Empty;
        private FormatDataListType _listType;
        private bool _openNewContainer;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            InitializeLabels(valueElement, out _label, out _);
            _listType = FormatDataList.GetListType(_pc, valueElement);
            _openNewContainer = GetOpenNewContainer(_pc, valueElement);
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            var links = new List<string>();
            foreach (var attribute in subject.Person.Attributes)
            {
                string value = attribute.Value.Trim();
                if (value.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || value.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    links.Add("<a href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(value) + "\">" + System.Web.HttpUtility.HtmlEncode(attribute.Key) + "</a>");
                }
            }
            if (links.Count > 0)
            {
                subject.DataRecords.Add(new FormatDataList(_label, links, _listType, "gs-pe-links", _openNewContainer));
            }
        }
    }
}
