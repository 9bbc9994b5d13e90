using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite
{
    /// <summary>
    /// The subject's own exhibits. "pe-item-person-exhibits.primary" picks all, the primary or the
    /// non-primary ones; "float" lets the container float beside the text.
    /// </summary>
    internal sealed class PersonEntryPersonExhibits : PersonEntry
    {
        private PrimaryStatusFilter _primary;
        private bool _float;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            _primary = _pc.File.GetValueString(valueElement, "pe-item-person-exhibits.primary").GetPrimaryStatusFilter();
            _float = _pc.File.GetValueBoolean(valueElement, "pe-item-person-exhibits.float", false);
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            var html = new HtmlBuilder { IsXHtml = _oc.IsXHtml };
            _oc.ExhibitsHandler.AddPersonExhibits(html, subject.Person, _primary);
            if (html.Length > 0)
            {
                subject.DataRecords.Add(new FormatDataExhibits(FormatDataExhibitsSection.Person, html.ToString(), _primary, _float));
            }
        }
    }
}
