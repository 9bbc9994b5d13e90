/*
 * Converts an indented pedigree chart item in the same way as the descendant chart converter, but
 * with fewer settings and no spouse options. The title is fixed with the subject id, and the
 * generation count comes from SdfConverter.GetChartGenerations. Accents and flag filters are added
 * before AddPageForItem, and the element it returns becomes the result.
 */
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Xml;
using System.Xml;

namespace GedSite.SDF
{
    internal sealed class ItemIndPedChart : IUserItemConverter
    {
        private readonly SdfConverter _sdfConverter;

        public ItemIndPedChart(SdfConverter sdfConverter)
        {
            _sdfConverter = sdfConverter;
        }

        public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
        {
            XmlDocument owner = pc.File.DocumentElement.OwnerDocument;
            string title = ssElement.GetChildValue("title", "");
            string enabled = ssElement.GetChildValue("enabled", "");
            string subjectId = ssElement.GetChildValue("subjectid", "");
            string maxGenerations = SdfConverter.GetChartGenerations(ssElement);
            string pecl = ssElement.GetChildValue("pecl", "");
            string useChartColors = ssElement.GetChildValue("use-chart-colors", "");
            // Compared below against the exact text Collapsed; anything else, empty included,
            // gives the off value.
            string collapsed = ssElement.GetChildValue("open-collapsed", "");
            
            var item = new PropertyElement(owner, "item-indented-pedigree",
                    new PropertyElement(owner, "item.title", SdfConverter.FixTitle(title, subjectId)),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, "item.add-references", pecl),
                    new PropertyElement(owner, "chart.subject", subjectId),
                    new PropertyElement(owner, "chart.max-generations", maxGenerations),
                    new PropertyElement(owner, "chart.open-collapsed", (collapsed == "Collapsed").ZeroOrOne()),
                    new PropertyElement(owner, "chart.use-chart-colors", useChartColors)
                    ).Element;
            
            AccentConverter.AddAccents(ssElement, item);
            FlagFilterConverter.AddFilter(ssElement, item);
            // The chart page is built from the raw title and the subject id, and the element
            // returned here replaces the built item as the result.
            item = _sdfConverter.AddPageForItem(ssElement, gsParent, item, "pageset-chartpage", title, enabled, subjectId);
            return item;
        }
    }
}
