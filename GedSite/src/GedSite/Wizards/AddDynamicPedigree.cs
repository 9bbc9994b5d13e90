/*
 * Adds the dynamic pedigree page only when the user items do not already have one; otherwise it
 * shows an error and changes nothing. The page gets a fixed file name, plus the id and generation
 * count copied from the wizard. A matching person-entry item goes right after the parent section
 * item, or at the end of the person-entry items when that item is missing.
 */
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Xml;

namespace GedSite.Wizards
{
  internal class AddDynamicPedigree : UserItemWizard
  {
    public override void Apply(PropertiesContext context, XmlElement dataElement)
    {
      base.Apply(context, dataElement);

      // The check comes before any element is created, so a refusal leaves the file untouched.
      if (UserItemExists("item-dyn-ped"))
      {
        var msg = Context.GetName("ui.error-item-already-exists");
        var label = Context.GetStringsValue("item-dyn-ped");
        msg = string.Format(msg, label);
        Messenger.ShowMsg(Messenger.MessageSeverity.Error, msg);
        return;
      }

      var title = context.File.GetValueString(dataElement, "item.title");

      var item1 = CreateValueElement("item-dyn-ped");
      Context.File.SetPropertyValue(item1, "item.title", title);
      Context.File.SetPropertyValue(item1, "item.filename", "i-p.htm");
      Context.File.SetPropertyValue(item1, "item.pageset", "pageset-chartpage");
      Context.File.SetPropertyValue(item1, "item.menu", "menubar");
      CopyWizardProperty(item1, "item.id");
      CopyWizardProperty(item1, "item.dyn-ped-generations");
      Context.File.EnableItems(item1);
      Context.File.GetValueElement("user-items.user-items").AppendChild(item1);

      var item2 = CreateValueElement("pe-item-dyn-ped");
      Context.File.SetPropertyValue(item2, "item.title", title);
      Context.File.EnableItems(item2);

      var peItems = Context.File.GetValueElement("person-entry.pe-items");
      // Placement depends on whether that section item is present.
      XmlElement? parent = peItems.SelectSingleElement("p[@k='pe-item-parent-section']");
      if (parent != null)
      {
        peItems.InsertAfter(item2, parent);
      }
      else
      {
        peItems.AppendChild(item2);
      }
    }

    private bool UserItemExists(string key)
    {
      var userItems = Context.File.GetValueElement("user-items.user-items");
      return userItems.SelectSingleElement("//p[@k='" + key + "']") != null;
    }
  }
}
