/*
 * Converts a source descendant box-chart item into an item-box-descendant element. It reads the
 * title, subject, generations, legend, spouse, reference and box-style settings, mapping enum
 * display names to keys. It then appends shared chart-box properties, an accent list and a flag
 * filter. Finally it hands the element to the SdfConverter to place it in a chart page. The
 * element returned is whatever AddPageForItem returns, not necessarily the item built here.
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
	internal sealed class ItemBoxDescChart : IUserItemConverter
	{
		/// <summary>
		/// Used only for page creation; the static SdfConverter helpers are called on the class
		/// itself.
		/// </summary>
		private readonly SdfConverter _sdfConverter;

		public ItemBoxDescChart(SdfConverter sdfConverter)
		{
			_sdfConverter = sdfConverter;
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
			String includeSpouses = ssElement.GetChildValue("include-spouses", "");
			String includeChildlessSpouses = ssElement.GetChildValue("include-childless", "");
			String showMarriageDates = ssElement.GetChildValue("include-marriage-date", "");
			String addReferences = ssElement.GetChildValue("pecl", "");
			String addSpouseReferences = ssElement.GetChildValue("spouse-link", "");
			String boxStyleUseSpouseStyle = ssElement.GetChildValue("use-spouse-style", "");  // html chart renders spouses boxes differently
			String boxStyleName = ssElement.GetChildValue("name-option", "");
			// For example, "Name (Middle Initials)" becomes "middle-initials".
			boxStyleName = PropertyMaps.TransformEnum(boxStyleName, "Full Name:full:Name (Middle Initials):middle-initials:Surname Only:surname-only", "");
			String boxStyleDateFormat = ssElement.GetChildValue("box-date-format", "");
			String boxStyleLifespanFormat = ssElement.GetChildValue("box-lifespan-format", "");
			// This map pairs descriptive labels with format patterns, so "bbb date, ddd date"
			// becomes "b. birth, d. death".
			boxStyleLifespanFormat = PropertyMaps.TransformEnum(boxStyleLifespanFormat, 
					"bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)", "");
			String boxStyleLifespanOption = ssElement.GetChildValue("box-lifespan-option", "");
			// The lifespan is shown unless the option is exactly this string, so an empty or
			// missing option leaves it shown.
			bool showLifespan = !boxStyleLifespanOption.Equals("No lifespan in box");

			XmlElement gsElement = new PropertyElement(doc, "item-box-descendant",
				new PropertyElement(doc, "item.title", SdfConverter.FixTitle(title, subjectID)),
				new PropertyElement(doc, "item.enabled", enabled),
				new PropertyElement(doc, "item.add-references", addReferences),
				new PropertyElement(doc, "item.add-spouse-references", addSpouseReferences),
				new PropertyElement(doc, "chart.subject", subjectID),
				new PropertyElement(doc, "chart.max-generations", generations),
				new PropertyElement(doc, "chart.person-legend", legendPosition),
				new PropertyElement(doc, "chart.suppress-duplicates", suppressDupeBoxes),
				new PropertyElement(doc, "chart.include-spouses", includeSpouses),
				new PropertyElement(doc, "chart.include-childless-spouses", includeChildlessSpouses),
				new PropertyElement(doc, "chart.use-spouse-style", boxStyleUseSpouseStyle),
				new PropertyElement(doc, "chart.show-marriage-date", showMarriageDates),
				new PropertyElement(doc, "item.box-chart-name-format", boxStyleName),
				new PropertyElement(doc, "item.box-chart-date-format", boxStyleDateFormat),
				new PropertyElement(doc, "item.box-chart-lifespan-format", boxStyleLifespanFormat),
				new PropertyElement(doc, "item.show-lifespan", showLifespan.ZeroOrOne())).Element;

			// These helpers append after the base properties, so their children follow them in the
			// item's child order.
			SdfConverter.AddChartBoxProperties(ssElement, gsElement);
			AccentConverter.AddAccents(ssElement, gsElement);
			FlagFilterConverter.AddFilter(ssElement, gsElement);

			// The page uses the same title, enabled flag and subject as the item, and the returned
			// element replaces gsElement.
			gsElement = _sdfConverter.AddPageForItem(ssElement, gsParent, gsElement, "pageset-chartpage", title, enabled, subjectID);

			return gsElement;
		}
	}
}
