using System.Xml;

using CalnoVia.Xml;
using GedSite.PersonEntries;

namespace GedSite
{
    /// <summary>
    /// The subject's links: the entry's enabled URL and person links, in their order, each shown
    /// where its People filter matches the subject.
    /// </summary>
    internal sealed class PersonEntryLinks : PersonEntry
    {
        private string _label = string.Empty;
        private FormatDataListType _listType;
        private bool _openNewContainer;
        private readonly List<ItemConditionalLink> _links = [];

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            InitializeLabels(valueElement, out _label, out _);
            _listType = FormatDataList.GetListType(_pc, valueElement);
            _openNewContainer = GetOpenNewContainer(_pc, valueElement);
            foreach (XmlElement linkElement in valueElement.GetNodeList("p[@k='pe-item-links-list']/p"))
            {
                // Disabled links are dropped once here, so AddFormatData never checks the setting
                // again and keeps the remaining links in their settings order.
                if (_pc.File.GetValueBoolean(linkElement, "item.enabled", false))
                {
                    _links.Add(new ItemConditionalLink(outputContext, _pc, linkElement));
                }
            }
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            var links = new List<string>();
            foreach (var item in _links)
            {
                // A link whose TryGetLink fails for this person is skipped, and the rest keep
                // their order.
                if (item.TryGetLink(subject.Person, out string link))
                {
                    links.Add(link);
                }
            }
            // No record at all when no link applies, so a label never appears over an empty list.
            if (links.Count > 0)
            {
                subject.DataRecords.Add(new FormatDataList(_label, links, _listType, "gs-pe-links", _openNewContainer));
            }
        }
    }
}
