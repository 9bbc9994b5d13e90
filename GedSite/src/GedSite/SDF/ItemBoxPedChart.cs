/*
 * Converts a source pedigree box-chart item into an item-box-pedigree element. It reads the same
 * kind of box-style settings as the descendant chart, but with on-chart links in place of spouse
 * options. The source subtype picks the connector style. Shared chart-box properties, accents and
 * a flag filter are then appended, and the SdfConverter wraps the result in a chart page.
 */
using System.Xml;
using ScriptLibrary;
using GedSite.Gedcom;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using CalnoVia.Properties;

namespace GedSite.SDF
{
	internal sealed class ItemBoxPedChart : IUserItemConverter
	{
		private readonly SdfConverter _sdfConverter;
		/// <summary>
		/// The source subtype passed by the caller; Convert reads it only to choose the connector
		/// style.
		/// </summary>
		private readonly String _subType;

		public ItemBoxPedChart(SdfConverter sdfConverter, String ssSubType)
		{
			_sdfConverter = sdfConverter;
			_subType = ssSubType;
		}

		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
		{
			XmlDocument doc = pc.File.DocumentElement.OwnerDocument;

			String title = ssElement.GetChildValue("title", "");
			String enabled = ssElement.GetChildValue("enabled", "");
			String subjectID = ssElement.GetChildValue("subjectid", "");
			String generations = SdfConverter.GetChartGenerations(ssElement);
			String legendPosition = ssElement.GetChildValue("legend-position", "");
			legendPosition = PropertyMaps.TransformEnum(legendPosition, "None:none:Top:top:Top, Bottom:top-bottom:Bottom:bottom", "");
			String suppressDupeBoxes = ssElement.GetChildValue("suppress-duplicates", "");
			String addReferences = ssElement.GetChildValue("pecl", "");
			String onChartLinks = ssElement.GetChildValue("on-chart-links", "");
			String boxStyleName = ssElement.GetChildValue("name-option", "");
			boxStyleName = PropertyMaps.TransformEnum(boxStyleName, "Full Name:full:Name (Middle Initials):middle-initials:Surname Only:surname-only", "");
			String boxStyleDateFormat = ssElement.GetChildValue("box-date-format", "");
			String boxStyleLifespanFormat = ssElement.GetChildValue("box-lifespan-format", "");
			boxStyleLifespanFormat = PropertyMaps.TransformEnum(boxStyleLifespanFormat, 
					"bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)", "");
			String boxStyleLifespanOption = ssElement.GetChildValue("box-lifespan-option", "");
			// As in the other box charts, only this exact option hides the lifespan.
			bool showLifespan = !boxStyleLifespanOption.Equals("No lifespan in box");

			// Only an exact "Pedigree (Wide)" gives right-side connectors. Any other subtype,
			// including a differently cased one, gets top-bottom.
			String connectorStyle = _subType.Equals("Pedigree (Wide)") ? "right" : "top-bottom";  // SS subtype options: Pedigree vs Pedigree (Wide)

			XmlElement gsElement = new PropertyElement(doc, "item-box-pedigree",
				new PropertyElement(doc, "item.title", SdfConverter.FixTitle(title, subjectID)),
				new PropertyElement(doc, "item.enabled", enabled),
				new PropertyElement(doc, "chart.subject", subjectID),
				new PropertyElement(doc, "chart.max-generations", generations),
				new PropertyElement(doc, "item-box-ped-chart.connector-style", connectorStyle),
				new PropertyElement(doc, "chart.suppress-duplicates", suppressDupeBoxes),
				new PropertyElement(doc, "item.add-on-chart-links", onChartLinks),
				new PropertyElement(doc, "chart.person-legend", legendPosition),
				new PropertyElement(doc, "item.add-references", addReferences),
				new PropertyElement(doc, "item.box-chart-name-format", boxStyleName),
				new PropertyElement(doc, "item.box-chart-date-format", boxStyleDateFormat),
				new PropertyElement(doc, "item.box-chart-lifespan-format", boxStyleLifespanFormat),
				new PropertyElement(doc, "item.show-lifespan", showLifespan.ZeroOrOne())).Element;

			// The order matches the descendant chart: chart-box properties, then accents, then the
			// filter.
			SdfConverter.AddChartBoxProperties(ssElement, gsElement);
			AccentConverter.AddAccents(ssElement, gsElement);
			FlagFilterConverter.AddFilter(ssElement, gsElement);

			// The page gets the item's title, enabled flag and subject, and its result is what the
			// caller receives.
			gsElement = _sdfConverter.AddPageForItem(ssElement, gsParent, gsElement, "pageset-chartpage", title, enabled, subjectID);

			return gsElement;
		}
	}
}
