using System.Xml;

namespace GedSite
{
    /// <summary>
    /// Links to the pages other than person pages that mention the subject, as a labelled list: the
    /// charts, the links of user pages and the lists and indexes, each kind when its setting is on.
    /// </summary>
    internal sealed class PersonEntryPersonReferences : PersonEntry
    {
        private string _label = string.Empty;
        private bool _charts;
        private bool _links;
        private bool _lists;
        private FormatDataListType _listType;
        private bool _openNewContainer;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            InitializeLabels(valueElement, out _label, out _);
            _listType = FormatDataList.GetListType(_pc, valueElement);
            _openNewContainer = GetOpenNewContainer(_pc, valueElement);
            _charts = _pc.File.GetValueBoolean(valueElement, "pe-item-person-references.chart", false);
            _links = _pc.File.GetValueBoolean(valueElement, "pe-item-person-references.link", false);
            _lists = _pc.File.GetValueBoolean(valueElement, "pe-item-person-references.list", false);
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            var links = new List<string>();
            // Keys compare case-insensitively. A source that mentions the subject more than once
            // gives one link, using the first reference's HRef.
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (PersonReference reference in _oc.PersonReferences.GetReferences(subject.Person.ID))
            {
                // Every source type other than Chart and UserPage falls to the lists setting, so
                // any further type follows _lists.
                bool wanted = reference.Source.SourceType switch
                {
                    PersonReferenceSourceType.Chart => _charts,
                    PersonReferenceSourceType.UserPage => _links,
                    _ => _lists,
                };
                // Because of short-circuiting, an unwanted source is never added to seen.
                if (wanted && seen.Add(reference.Source.Key))
                {
                    links.Add("<a href=\"" + reference.HRef + "\">" + reference.Source.Title + "</a>");
                }
            }
            // Links keep the order GetReferences returns them in. With none, nothing is written,
            // label included.
            if (links.Count > 0)
            {
                subject.DataRecords.Add(new FormatDataList(_label, links, _listType, "gs-pe-references", _openNewContainer));
            }
        }
    }
}
