/*
 * Converts an indented descendant chart item into a property element, then hands it to
 * SdfConverter to attach a chart page. Settings are read from child values with empty defaults,
 * except the generation count, which comes from SdfConverter.GetChartGenerations. Accents and flag
 * filters are added to the built item before AddPageForItem is called. The element that
 * AddPageForItem returns replaces the item, so the caller receives whatever that method yields.
 */
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Xml;
using System.Xml;

namespace GedSite.SDF
{
    internal sealed class ItemIndDescChart : IUserItemConverter
    {
        private readonly SdfConverter _sdfConverter;

        public ItemIndDescChart(SdfConverter sdfConverter)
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
            string includeSpouses = ssElement.GetChildValue("include-spouses", "");
            string includeChildlessSpouses = ssElement.GetChildValue("include-childless", "");
            string includeMarriageDate = ssElement.GetChildValue("include-marriage-date", "");
            string pecl = ssElement.GetChildValue("pecl", "");
            string spouseLink = ssElement.GetChildValue("spouse-link", "");
            string useSpouseStyle = ssElement.GetChildValue("use-spouse-style", "");
            string useChartColors = ssElement.GetChildValue("use-chart-colors", "");
            // Only the exact text Collapsed turns the open-collapsed flag on below; any other
            // value, including an empty one, gives the off value from ZeroOrOne.
            string collapsed = ssElement.GetChildValue("open-collapsed", "");
            
            // The stored title is passed through FixTitle with the subject id, while the raw title
            // is what goes to AddPageForItem below.
            var item = new PropertyElement(owner, "item-indented-descendant",
                    new PropertyElement(owner, "item.title", SdfConverter.FixTitle(title, subjectId)),
                    new PropertyElement(owner, "item.enabled", enabled),
                    new PropertyElement(owner, "item.add-references", pecl),
                    new PropertyElement(owner, "item.add-spouse-references", spouseLink),
                    new PropertyElement(owner, "chart.subject", subjectId),
                    new PropertyElement(owner, "chart.max-generations", maxGenerations),
                    new PropertyElement(owner, "chart.include-spouses", includeSpouses),
                    new PropertyElement(owner, "chart.include-childless-spouses", includeChildlessSpouses),
                    new PropertyElement(owner, "chart.use-spouse-style", useSpouseStyle),
                    new PropertyElement(owner, "chart.show-marriage-date", includeMarriageDate),
                    new PropertyElement(owner, "chart.open-collapsed", (collapsed == "Collapsed").ZeroOrOne()),
                    new PropertyElement(owner, "chart.use-chart-colors", useChartColors)
                    ).Element;
            
            AccentConverter.AddAccents(ssElement, item);
            FlagFilterConverter.AddFilter(ssElement, item);
            // Accents and filter are added first, so they are already inside the item handed to
            // this call; the element it returns is what Convert returns.
            item = _sdfConverter.AddPageForItem(ssElement, gsParent, item, "pageset-chartpage", title, enabled, subjectId);
            return item;
        }
    }
}
