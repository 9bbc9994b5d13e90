/*
 * Adds a menubar link item, holding the wizard's title and URL, to the user items and makes it the
 * wizard's target.
 */
using System.Xml;

using CalnoVia.Properties;

namespace GedSite.Wizards
{
  internal class AddMenubarLinkWizard : UserItemWizard
  {
    public override void Apply(PropertiesContext context, XmlElement dataElement)
    {
      base.Apply(context, dataElement);

      // Both values are passed through unchanged from the wizard data.
      var title = context.File.GetValueString(dataElement, "item.title");
      var url = context.File.GetValueString(dataElement, "item.url");

      var user = Context.File.GetValueElement("user-items.user-items");

      // A link is added straight to the user items with no page around it.
      var link = CreateValueElement("item-link");
      Context.File.SetPropertyValue(link, "item.title", title);
      Context.File.SetPropertyValue(link, "item.url", url);
      Context.File.SetPropertyValue(link, "item.menu", "menubar");
      Context.File.EnableItems(link);
      // The appended link is returned by AppendChild and becomes TargetItem.
      TargetItem = user.AppendChild(link) as XmlElement;
      TargetGroup = "user-items";
    }
  }
}
