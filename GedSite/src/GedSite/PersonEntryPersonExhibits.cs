using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Xml;

namespace GedSite
{
    /// <summary>
    /// The subject's own exhibits. "pe-item-person-exhibits.primary" picks all, the primary or the
    /// non-primary ones; "float" lets the container float beside the text. A person with no exhibit
    /// to show gets the entry's silhouette.
    /// </summary>
    internal sealed class PersonEntryPersonExhibits : PersonEntry
    {
        private PrimaryStatusFilter _primary;
        private bool _float;
        private string _silhouette = string.Empty;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            _primary = _pc.File.GetValueString(valueElement, "pe-item-person-exhibits.primary").GetPrimaryStatusFilter();
            _float = _pc.File.GetValueBoolean(valueElement, "pe-item-person-exhibits.float", false);
            _silhouette = GetSilhouette(valueElement);
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            var html = new HtmlBuilder { IsXHtml = _oc.IsXHtml };
            _oc.ExhibitsHandler.AddPersonExhibits(html, subject.Person, _primary);
            if (html.Length == 0)
            {
                html.Append(_silhouette);
            }
            if (html.Length > 0)
            {
                subject.DataRecords.Add(new FormatDataExhibits(FormatDataExhibitsSection.Person, html.ToString(), _primary, _float));
            }
        }

        /// <summary>
        /// The image tag of the first enabled silhouette, "" when there is none: a silhouette holds
        /// nothing that says whom it is for. Its image is a file of the input folder, which the
        /// site copies.
        /// </summary>
        private string GetSilhouette(XmlElement valueElement)
        {
            XmlElement? silhouettes = _pc.File.GetValueElement(valueElement, "pe-item-silhouettes");
            XmlElement? silhouette = silhouettes?.GetNodeList("p[@k='pe-item-silhouette']").Cast<XmlElement>()
                .FirstOrDefault(element => _pc.File.GetValueBoolean(element, "item.enabled", false));
            string image = silhouette == null ? string.Empty : _pc.File.GetValueString(silhouette, "pe-item-silhouette.image");
            string href = image.Length == 0 ? string.Empty : _pc.Paths.RelativeUrl(Path.Combine(_pc.Paths.InputFolder(), image));
            if (href.Length == 0)
            {
                return string.Empty;
            }
            string Attribute(string name, string key)
            {
                string value = _pc.File.GetValueString(silhouette!, key);
                return value.Length == 0 ? string.Empty : HtmlUtility.GetAttribute(name, value);
            }
            return new HtmlBuilder { IsXHtml = _oc.IsXHtml }.Tag("img", null, HtmlUtility.GetAttribute("class", "gs-silhouette"), HtmlUtility.GetAttribute("src", href),
                HtmlUtility.GetAttribute("alt", string.Empty), Attribute("width", "pe-item-silhouette.width"), Attribute("height", "pe-item-silhouette.height"),
                Attribute("title", "pe-item-silhouette.tool-tip")).ToString();
        }
    }
}
