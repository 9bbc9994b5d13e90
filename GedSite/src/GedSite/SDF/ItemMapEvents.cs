/*
 * Builds an item-map-events element in the output document from a source map-events element,
 * copying its title, coordinate, place-note, line and icon settings as properties. Flag and
 * tag-type filters are then attached through the shared filter converters. The element returned by
 * the tag-type converter receives one criteria-tag-place-part child for each usable place-filter
 * entry. Part and operator labels are mapped to keys before the usability check, so a label that
 * maps to empty drops the whole criterion.
 */
using System;
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.SDF
{
  /// <summary>
  /// Converts a user item in the SimpleFolio file to a GedSite item.
  /// </summary>
  internal sealed class ItemMapEvents
    : IUserItemConverter
  {
    public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
    {
      // Output elements are created from the owner document of the properties file's root, so
      // everything built here belongs to that document.
      XmlDocument gsDoc = pc.File.DocumentElement.OwnerDocument;

      var ssTitle = ssElement.GetChildValue("title");
      var ssShow = ssElement.GetChildValue("show-coordinates");
      var ssComment = ssElement.GetChildValue("show-comment");
      var ssAddLine = ssElement.GetChildValue("add-line");
      var ssColor = ssElement.GetChildValue("line-color");
      // The 2 is the default given to GetChildValueInt for the line width.
      var ssWidth = ssElement.GetChildValueInt("line-width", 2);
      var ssImageName = ssElement.GetChildValue("icon");

      // The icon name is wrapped as mapicon-<name>.png, so icon 'red' becomes 'mapicon-red.png'. A
      // null or empty icon still yields 'mapicon-.png', because concatenation treats null as
      // empty.
      var gsItem =
        new PropertyElement(gsDoc, "item-map-events", new PropertyElement[] {
          new PropertyElement(gsDoc, "item.title", ssTitle),
          new PropertyElement(gsDoc, "item-map-events.show-coordinates", ssShow),
          new PropertyElement(gsDoc, "item-map-events.show-place-note", ssComment),
          new PropertyElement(gsDoc, "item-map-events.add-line", ssAddLine),
          new PropertyElement(gsDoc, "item-map-events.line-color", ssColor),
          new PropertyElement(gsDoc, "item-map-events.line-width", ssWidth),
          new PropertyElement(gsDoc, "item-map-events.icon-file", "mapicon-" + ssImageName + ".png"),
        }).Element;

      FlagFilterConverter.AddFilter(ssElement, gsItem);
      // The element returned here is where the place criteria below are appended, so this call
      // must come before the loop.
      var gsCriteriaElement = TagTypeFilterConverter.AddFilter(ssElement, gsItem);

      // Place criteria
      // Tag
      // op: type_option
      // n: advcat
      //Type
      // op: type_filter
      // n: type_list
      //Descriptor
      // f: [L1 - Addressee:Addressee:L2 - Detail:Detail:L3 - City:City:L4 - County:County:L5 - State:State:L6 - Country:Country:L7 - Postal Code:Postal:L8 - Phone:Phone:L9 - Temple:Temple:Empty Part:empty-part]
      // o: [Contains:contains:Does Not Contain:not-contains:Equals:equals:Does Not Equal:not-equals:Is Empty:empty:Is Not Empty:not-empty]
      // v: text
      foreach (XmlElement ssCriterionElement in ssElement.GetNodeList("place-filter")) {
        string ssFilter = ssCriterionElement.GetChildValue("f", "");
        // The part label is replaced by the key paired with it in the label:key list, so 'L3 -
        // City' becomes 'City'. That key is what is stored and shown in the title.
        ssFilter = PropertyMaps.TransformEnum(
          ssFilter,
          "L1 - Addressee" + ":" + "Addressee" + ":" +
          "L2 - Detail" + ":" + "Detail" + ":" +
          "L3 - City" + ":" + "City" + ":" +
          "L4 - County" + ":" + "County" + ":" +
          "L5 - State" + ":" + "State" + ":" +
          "L6 - Country" + ":" + "Country" + ":" +
          "L7 - Postal Code" + ":" + "Postal" + ":" +
          "L8 - Phone" + ":" + "Phone" + ":" +
          "L9 - Temple" + ":" + "Temple",
          "");

        string ssOption = ssCriterionElement.GetChildValue("o", "");
        // The operator is mapped into a separate variable, because the title below still uses the
        // raw label in ssOption.
        string gsOption = PropertyMaps.TransformEnum(
          ssOption,
          "Contains" + ":" + "contains" + ":" +
          "Does Not Contain" + ":" + "not-contains" + ":" +
          "Equals" + ":" + "equals" + ":" +
          "Does Not Equal" + ":" + "not-equals" + ":" +
          "Is Empty" + ":" + "empty" + ":" +
          "Is Not Empty" + ":" + "not-empty",
          "");

        string ssValue = ssCriterionElement.GetChildValue("v", "");

        // A criterion is written only when part and operator are non-empty and, unless the operator
        // is "Is Empty" or "Is Not Empty", the comparand is non-empty.
        if (!ssFilter.IsNullOrEmpty()
          && !gsOption.IsNullOrEmpty()
          && (!ssValue.IsNullOrEmpty() || gsOption == "empty" || gsOption == "not-empty"))
        {
          // For part key 'City', label 'Contains' and value 'Leeds', the title is 'City Contains
          // Leeds', while the operator property holds 'contains'.
          gsCriteriaElement.AppendChild(
            new PropertyElement(gsDoc, "criteria-tag-place-part", new PropertyElement[] {
              new PropertyElement(gsDoc, "item.title", ssFilter + " " + ssOption + " " + ssValue),
              new PropertyElement(gsDoc, "criteria-tag-place-part.part", ssFilter),
              new PropertyElement(gsDoc, "criteria-tag-place-part.operator", gsOption),
              new PropertyElement(gsDoc, "criteria-tag-place-part.comparand", ssValue),
            }));
        }
      }

      // The returned element carries the filter and criteria children added above; nothing is
      // appended to gsParent here.
      return gsItem;
    }
  }
}
