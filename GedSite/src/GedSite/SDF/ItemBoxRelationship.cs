/*
 * Converts a source relationship box-chart item, which links two people given as p1 and p2, into
 * an item-box-relationship element. It reads the spouse, legend, reference and box-style settings
 * and adds relationship-specific box properties. Unlike the single-subject charts, it adds no
 * accents or flag filter, keeps the title unchanged, and creates its chart page without a subject.
 */
using System.Xml;
using GedSite.Gedcom;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using CalnoVia.Properties;

namespace GedSite.SDF
{
	internal sealed class ItemBoxRelationship : IUserItemConverter
	{
		private readonly SdfConverter _sdfConverter;

		public ItemBoxRelationship(SdfConverter sdfConverter)
		{
			_sdfConverter = sdfConverter;
		}

		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
		{
			XmlDocument doc = pc.File.DocumentElement.OwnerDocument;

			String title = ssElement.GetChildValue("title", "");
			String enabled = ssElement.GetChildValue("enabled", "");
			String subjectID1 = ssElement.GetChildValue("p1", "");
			String subjectID2 = ssElement.GetChildValue("p2", "");
			String includeSpouses = ssElement.GetChildValue("include-spouses", "");
			String boxStyleUseSpouseStyle = ssElement.GetChildValue("use-spouse-style", "");  // html chart renders spouses boxes differently
			String legendPosition = ssElement.GetChildValue("legend-position", "");
			// "Top, Bottom" maps to "top-bottom"; an unmatched name is not expected to produce a
			// legend key.
			legendPosition = PropertyMaps.TransformEnum(legendPosition, "None:none:Top:top:Top, Bottom:top-bottom:Bottom:bottom", "");
			String addReferences = ssElement.GetChildValue("pecl", "");
			String addSpouseReferences = ssElement.GetChildValue("spouse-link", "");
			String boxStyleName = ssElement.GetChildValue("name-option", "");
			boxStyleName = PropertyMaps.TransformEnum(boxStyleName, "Full Name:full:Name (Middle Initials):middle-initials:Surname Only:surname-only", "");
			String boxStyleDateFormat = ssElement.GetChildValue("box-date-format", "");
			String boxStyleLifespanFormat = ssElement.GetChildValue("box-lifespan-format", "");
			boxStyleLifespanFormat = PropertyMaps.TransformEnum(boxStyleLifespanFormat, 
					"bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)", "");
			String boxStyleLifespanOption = ssElement.GetChildValue("box-lifespan-option", "");
			bool showLifespan = !boxStyleLifespanOption.Equals("No lifespan in box");

			XmlElement gsElement = new PropertyElement(doc, "item-box-relationship",
				new PropertyElement(doc, "item.title", title),
				new PropertyElement(doc, "item.enabled", enabled),
				new PropertyElement(doc, "chart.subject1", subjectID1),
				new PropertyElement(doc, "chart.subject2", subjectID2),
				new PropertyElement(doc, "chart.include-spouses", includeSpouses),
				new PropertyElement(doc, "chart.use-spouse-style", boxStyleUseSpouseStyle),
				new PropertyElement(doc, "chart.person-legend", legendPosition),
				new PropertyElement(doc, "chart.accent-legend", legendPosition),
				new PropertyElement(doc, "item.add-references", addReferences),
				new PropertyElement(doc, "item.add-spouse-references", addSpouseReferences),
				new PropertyElement(doc, "item.box-chart-name-format", boxStyleName),
				new PropertyElement(doc, "item.box-chart-date-format", boxStyleDateFormat),
				new PropertyElement(doc, "item.box-chart-lifespan-format", boxStyleLifespanFormat),
				new PropertyElement(doc, "item.show-lifespan", showLifespan.ZeroOrOne())).Element;

			// Uses the relationship variant of the chart-box helper rather than
			// AddChartBoxProperties.
			SdfConverter.AddChartBoxRelProperties(ssElement, gsElement);

			// An empty subject is passed because this chart has two subjects instead of one.
			gsElement = _sdfConverter.AddPageForItem(ssElement, gsParent, gsElement, "pageset-chartpage", title, enabled, String.Empty);

			return gsElement;
		}
	}
}
