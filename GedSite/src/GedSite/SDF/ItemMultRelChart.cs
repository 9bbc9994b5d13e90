/*
 * Builds an item-box-relations chart element from a source relationship chart, mapping its legend,
 * name and lifespan labels to keys and copying the remaining settings. Source dna-member subitems
 * are converted by the shared SdfConverter into the item-people child. Chart box properties,
 * accents and flag filters are then added. Last, SdfConverter.AddPageForItem receives the item
 * with its title, enabled flag and subject id, and that call's result is returned rather than the
 * element built here.
 */
using System;
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite.SDF
{
  /// <summary>
  /// Converts a user item in the SimpleFolio file to a GedSite item.
  /// </summary>
  internal sealed class ItemMultRelChart
    : IUserItemConverter
  {
    /// <summary>
    /// The shared converter is used both to convert the nested people items and to place the chart
    /// on a page.
    /// </summary>
    private readonly SdfConverter _sdfConverter;

    public ItemMultRelChart(SdfConverter sdfConverter)
    {
      _sdfConverter = sdfConverter;
    }

    public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
    {
      XmlDocument gsDoc = pc.File.DocumentElement.OwnerDocument;

      var ssTitle = ssElement.GetChildValue("title");
      var ssEnabled = ssElement.GetChildValue("enabled");
      var ssSubjectId = ssElement.GetChildValue("subjectid");
      var ssLegendPosition = ssElement.GetChildValue("legend-position");
      ssLegendPosition = PropertyMaps.TransformEnum(
        ssLegendPosition,
        "None" + ":" + "none" + ":" +
        "Top" + ":" + "top" + ":" +
        "Top, Bottom" + ":" + "top-bottom" + ":" +
        "Bottom" + ":" + "bottom",
        "");
      // The single pecl value drives both item.add-references and item.add-spouse-references
      // below.
      var ssIncludeParents = ssElement.GetChildValue("pecl");
      var ssNameOption = ssElement.GetChildValue("name-option");
      ssNameOption = PropertyMaps.TransformEnum(
        ssNameOption,
        "Full Name" + ":" + "full" + ":" +
        "Name (Middle Initials)" + ":" + "middle-initials" + ":" +
        "Surname Only" + ":" + "surname-only",
        "");
      var ssDateOption = ssElement.GetChildValue("box-date-format");
      var ssLifespan = ssElement.GetChildValue("box-lifespan-format");
      // Lifespan labels become pattern strings, so '(date - date)' becomes '(birth - death)' and
      // '(date-date)' becomes '(birth-death)'.
      ssLifespan = PropertyMaps.TransformEnum(
        ssLifespan,
        "bbb date, ddd date" + ":" + "b. birth, d. death" + ":" +
        "(date - date)" + ":" + "(birth - death)" + ":" +
        "(date-date)" + ":" + "(birth-death)",
        "");

      // It is created empty and kept as a reference so people can be appended after the chart
      // element has been built.
      var gsItemPeople = new PropertyElement(gsDoc, "item-people", Array.Empty<PropertyElement>() );

      // The title comes from SdfConverter.FixTitle with the subject id, and the subject id also
      // becomes the common ancestor. Spouse inclusion and spouse style are fixed at '0' whatever
      // the source says.
      var gsItem = 
        new PropertyElement(gsDoc, "item-box-relations", new PropertyElement[] {
          new PropertyElement(gsDoc, "item.title", SdfConverter.FixTitle(ssTitle, ssSubjectId)),
          new PropertyElement(gsDoc, "item.enabled", ssEnabled),
          new PropertyElement(gsDoc, "item.add-references", ssIncludeParents),
          new PropertyElement(gsDoc, "item.add-spouse-references", ssIncludeParents),
          new PropertyElement(gsDoc, "chart.common-ancestor", ssSubjectId),
          new PropertyElement(gsDoc, "chart.person-legend", ssLegendPosition),
          new PropertyElement(gsDoc, "chart.include-spouses", "0"),
          new PropertyElement(gsDoc, "chart.use-spouse-style", "0"),
          new PropertyElement(gsDoc, "item.box-chart-name-format", ssNameOption),
          new PropertyElement(gsDoc, "item.box-chart-date-format", ssDateOption),
          new PropertyElement(gsDoc, "item.box-chart-lifespan-format", ssLifespan),
          gsItemPeople
        }).Element;

      // Convert the people elements
      var ssDNAMemberElements = ssElement.GetNodeList("subitems/dna-member");
      // The nested conversion runs only when dna-member nodes exist, so item-people stays empty
      // otherwise.
      if (ssDNAMemberElements.Count > 0) {
        _sdfConverter.ConvertItems(pc, gsItemPeople.Element, ssDNAMemberElements);
      }

      // Box chart titles are not implemented in SDF
      var ssTitleEle = ssElement.GetChild("show-title");

      // Removing show-title changes the caller's source element, so the styling converters and
      // AddPageForItem below no longer find that child.
      if (ssTitleEle != null) {
        ssElement.RemoveChild(ssTitleEle);
      }

      // Styling
      SdfConverter.AddChartBoxProperties(ssElement, gsItem);
      AccentConverter.AddAccents(ssElement, gsItem);
      FlagFilterConverter.AddFilter(ssElement, gsItem);

      // The page is added under 'pageset-chartpage'. gsItem is reassigned because this call
      // returns the element to hand back.
      gsItem = _sdfConverter.AddPageForItem(ssElement, gsParent, gsItem, "pageset-chartpage", ssTitle, ssEnabled, ssSubjectId);

      return gsItem;
    }
  }
}
