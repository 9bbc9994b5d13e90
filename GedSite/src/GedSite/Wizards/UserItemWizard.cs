/*
 * Base for wizards that add property elements. Apply stores the context and the wizard data that
 * the helpers read, so each derived Apply calls it first. The helpers create "p" and "item"
 * elements in the properties document, copy wizard values onto them, and choose numbered file
 * names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.Wizards
{
  abstract class UserItemWizard : IPropertyWizard
  {
    public XmlElement? TargetItem { get; protected set; }
    public string? TargetGroup { get; protected set; }

    /// <summary>
    /// Set only by Apply; helpers called before it run on null.
    /// </summary>
    protected PropertiesContext Context = null!;
    protected XmlElement DataElement = null!;

    public virtual void Apply(PropertiesContext context, XmlElement dataElement)
    {
      Context = context;
      DataElement = dataElement;
    }

    protected XmlElement CreateValueElement(string key)
    {
      XmlElement item = Context.File.DocumentElement.OwnerDocument!.CreateElement("p");
      item.SetAttribute("k", key);
      return item;
    }

    protected XmlElement CreateItemElement(string key)
    {
      XmlElement item = Context.File.DocumentElement.OwnerDocument!.CreateElement("item");
      item.SetAttribute("k", key);
      return item;
    }

    protected void CopyWizardProperty(XmlElement item, string key)
    {
      CopyWizardProperty(item, key, key);
    }

    protected void CopyWizardProperty(XmlElement item, string wizardKey, string itemKey)
    {
      var valueString = Context.File.GetValueString(DataElement, wizardKey);
      Context.File.SetPropertyValue(item, itemKey, valueString);
    }

    /// <summary>
    /// Scans every item.filename value in the document for names starting with the prefix, ignoring
    /// case. It strips the extension and prefix and keeps only all-digit remainders, then returns
    /// the highest plus one, padded to three digits. For example, chart-001.htm and chart-007.htm
    /// give "chart-008", with no extension. With no match the result is "chart-001".
    /// </summary>
    protected string GetNewFileName(string prefix)
    {
      int maxNumber = 0;

      var nodes = Context.File.DocumentElement.GetNodeList("//p[@k='item.filename']");

      foreach (XmlElement node in nodes)
      {
        var filename = Context.File.GetValueString((XmlElement)node.ParentNode!, "item.filename");
        if (!filename.StartsWithIgnoreCase(prefix))
        {
          continue;
        }

        filename = Path.GetFileNameWithoutExtension(filename);
        var index = filename.Substring(prefix.Length);
        if (!index.IsAllDigits())
        {
          continue;
        }
        maxNumber = Math.Max(maxNumber, int.Parse(index));
      }

      return prefix + (maxNumber + 1).ToString("000", CultureInfo.InvariantCulture);
    }
  }
}
