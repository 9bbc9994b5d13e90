/*
 * Adds a chart page to the user items. A page item is built holding one chart item, whose key
 * comes from the wizard's "k" attribute and the chosen box type. The subject, title and chart
 * options are copied from the wizard data. The page is appended under user-items.user-items and
 * becomes the target item in the user-items group.
 */
using System;
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.Wizards
{
  internal class AddChartWizard : UserItemWizard
  {
    public override void Apply(PropertiesContext context, XmlElement dataElement)
    {
      base.Apply(context, dataElement);
      // The "k" attribute selects descendant or pedigree; any other value makes GetChartKey throw
      // before anything is added.
      string key = dataElement.GetAttributeValue("k", "");

      int id = context.File.GetValueInt(dataElement, "chart.subject", false);
      string title = context.File.GetValueString(dataElement, "item.title");
      string boxType = context.File.GetValueString(dataElement, "wizard-chart-type.type");

      string chartType = GetChartKey(key, boxType);
      TargetItem = AddChart(chartType, title, id);
      TargetGroup = "user-items";
    }

    private XmlElement AddChart(string chartKey, string title, int id)
    {
      XmlElement item1 = CreateValueElement("item-page");
      item1.SetAttribute("o", "1");
      Context.File.SetPropertyValue(item1, "item.title", title);
      // Gives the next free number, such as chart-004 when chart-003 is the highest in use.
      Context.File.SetPropertyValue(item1, "item.filename", GetNewFileName("chart-"));
      Context.File.SetPropertyValue(item1, "item.pageset", "pageset-chartpage");
      Context.File.SetPropertyValue(item1, "item.menu", "menubar");

      XmlElement item2 = CreateValueElement(chartKey);
      Context.File.SetPropertyValue(item2, "item.title", title);
      Context.File.SetPropertyValue(item2, "chart.subject", id.ToString());

      // Box charts get the marriage date turned off, plus the include-images option from the
      // wizard field for their direction.
      if (chartKey.ContainsIgnoreCase("-box-"))
      {
        Context.File.SetPropertyValue(item2, "chart.show-marriage-date", "0");

        if (chartKey.EndsWithIgnoreCase("-descendant"))
        {
          CopyWizardProperty(item2, "wizard-chart-descendant-options.include-images", 
            "chart.include-images");
        }
        else if (chartKey.EndsWithIgnoreCase("-pedigree"))
        {
          CopyWizardProperty(item2, "wizard-chart-pedigree-options.include-images", 
            "chart.include-images");
        }
      }

      // Checked separately from the box test, so a key containing "-box-" and ending "-descendant"
      // gets both sets of properties.
      if (chartKey.EndsWithIgnoreCase("-descendant"))
      {
        CopyWizardProperty(item2, "chart.max-generations");
        CopyWizardProperty(item2, "chart.include-spouses");
        CopyWizardProperty(item2, "chart.include-childless-spouses");
        CopyWizardProperty(item2, "item.add-references");
        CopyWizardProperty(item2, "item.add-spouse-references");
      }
      else if (chartKey.EndsWithIgnoreCase("-pedigree"))
      {
        CopyWizardProperty(item2, "chart.max-generations");
        CopyWizardProperty(item2, "item.add-references");
      }

      item1.AppendChild(item2);
      Context.File.EnableItems(item1);
      // The page holding the chart is appended last and returned as the wizard's target item.
      return Context.File.GetValueElement("user-items.user-items").AppendChild(item1) as XmlElement;
    }

    /// <summary>
    /// With type "t", "wizard-add-pedigree" gives "item-t-pedigree".
    /// </summary>
    private static string GetChartKey(string key, string type)
    {
      switch (key)
      {
        case "wizard-add-descendant":
          return "item-" + type + "-descendant";
        case "wizard-add-pedigree":
          return "item-" + type + "-pedigree";
      }
      throw new ArgumentException("Unrecognized group key " + key);
    }
  }
}
