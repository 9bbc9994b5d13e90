/*
 * Builds a list-of-people page from wizard data and appends it to the user items. Apply stores the
 * wizard key, the title and the translated spouse label in fields. AddListOfPeople then wraps an
 * item-lop inside a new menubar page and fills it with a person criterion, chosen by the wizard
 * key, and a fixed set of columns. The builder methods read those fields, so Apply must set them
 * before any of them runs. The page element, not the inner list, becomes TargetItem.
 */
using System;
using System.Xml;

using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite.Wizards
{
  internal class AddLoPWizard : UserItemWizard
  {
    /// <summary>
    /// These are set on each Apply call. The null! initialisers only silence nullable warnings, so
    /// the fields hold null until Apply runs.
    /// </summary>
    private string itemKey = null!;
    private string title = null!;
    private string stringSpouse = null!;

    public override void Apply(PropertiesContext context, XmlElement dataElement)
    {
      base.Apply(context, dataElement);

      // A missing k attribute gives an empty key, which GetCriteriaTerm rejects with an exception.
      itemKey = dataElement.GetAttributeValue("k", "");
      title = context.File.GetValueString(dataElement, "item.title");
      // Read once and used both as the partner column title and as its heading.
      stringSpouse = Context.GetStringsValue("strings-chart.spouse");

      // If GetCriteriaTerm throws, it does so before AddListOfPeople appends the page, so no page
      // is left half built in the user items.
      TargetItem = AddListOfPeople();
      TargetGroup = "user-items";
    }

    private XmlElement AddListOfPeople()
    {
      // The file name gets the "lop-" prefix from GetNewFileName, and the page uses the user page
      // set rather than the chart page set.
      XmlElement item1 = CreateValueElement("item-page");
      item1.SetAttribute("o", "1");
      Context.File.SetPropertyValue(item1, "item.title", title);
      Context.File.SetPropertyValue(item1, "item.filename", GetNewFileName("lop-"));
      Context.File.SetPropertyValue(item1, "item.pageset", "pageset-userpage");
      Context.File.SetPropertyValue(item1, "item.menu", "menubar");

      // The list element is filled with criteria and columns before it is attached to the page.
      XmlElement item2 = CreateValueElement("item-lop");
      Context.File.SetPropertyValue(item2, "item.title", title);
      // Fixed defaults for the new list; the user can change them in the editor after the wizard
      // runs.
      Context.File.SetPropertyValue(item2, "item.lifespan-format", "b. birth, d. death");
      Context.File.SetPropertyValue(item2, "item.date-format", "aaa yyy");
      CopyWizardProperty(item2, "item.add-references");

      AddPersonCriteria(item2);
      AddColumnItems(item2);

      item1.AppendChild(item2);
      Context.File.EnableItems(item1);
      // AppendChild returns the appended node, so the caller gets the page element now placed in
      // the user items.
      return Context.File.GetValueElement("user-items.user-items").AppendChild(item1) as XmlElement;
    }

    private void AddColumnItems(XmlElement lopItem)
    {
      // The container is attached to the list only after all of its columns are added.
      XmlElement item1 = CreateValueElement("lop-items");

      // Columns are added in order: name, lifespan, a spacer, then partners.
      AddPersonItem(item1, "name");
      AddPersonItem(item1, "lifespan");
      AddSpacer(item1);
      AddPartnersItem(item1);
      lopItem.AppendChild(item1);
    }

    private void AddPartnersItem(XmlElement lopItems)
    {
      // This column nests its own event criteria and sub-columns, while the person columns hold
      // only a field and a heading.
      XmlElement item1 = CreateValueElement("lop-vi");
      Context.File.SetPropertyValue(item1, "item.title", stringSpouse);
      // A minimum of zero tags keeps people without a marriage in the list.
      Context.File.SetPropertyValue(item1, "item.tag-filter-min-tags", "0");
      AddMarriageEventCriteria(item1);
      AddMarriageEventColumns(item1);
      lopItems.AppendChild(item1);
    }

    private void AddMarriageEventCriteria(XmlElement eventItem)
    {
      // The partners column shows only primary marriage events, and its values come from the
      // event's other principals.
      XmlElement item1 = CreateValueElement("criteria-tree-events");
      eventItem.AppendChild(item1);

      // This criterion restricts events to those where the person is a primary participant.
      XmlElement item1a = CreateValueElement("criteria-tag-primary");
      Context.File.SetPropertyValue(item1a, "item.tag-filter-primary", "primary-only");
      item1.AppendChild(item1a);

      XmlElement item1b = CreateValueElement("criteria-event-tag-type");
      // The criterion title is the display name that the tag-type.group enum gives for the
      // "marriage" key.
      Context.File.SetPropertyValue(item1b, "item.title", GetEnumNameByKey("tag-type.group", "marriage"));
      Context.File.SetPropertyValue(item1b, "item.tag-filter-type", "selected");
      // The selected list holds one entry, the marriage tag type, so only that event type matches.
      XmlElement item1c = CreateValueElement("item.tag-filter-event-list");
      XmlElement item1d = CreateItemElement("db.tag-type-marriage");
      item1c.AppendChild(item1d);
      item1b.AppendChild(item1c);

      item1.AppendChild(item1b);
    }

    private void AddMarriageEventColumns(XmlElement eventItem)
    {
      XmlElement item1 = CreateValueElement("pe-item-tag-set-columns");
      eventItem.AppendChild(item1);

      XmlElement item1a = CreateValueElement("pe-item-tag-set-column");
      item1.AppendChild(item1a);
      Context.File.SetPropertyValue(item1a, "panel.column-heading", stringSpouse);
      // Each cell takes the event's other principals, which for a marriage is the partner.
      Context.File.SetPropertyValue(item1a, "panel.column-predefined-values", "other-principals");
    }
    
    private void AddPersonItem(XmlElement lopItems, string field)
    {
      // The heading is the display name of the field in the lop-pi.field enum; "name" and
      // "lifespan" must be keys of that enum, or the lookup inside GetEnumNameByKey decides what
      // happens.
      XmlElement item1 = CreateValueElement("lop-pi");
      lopItems.AppendChild(item1);
      Context.File.SetPropertyValue(item1, "lop-pi.field", field);
      string heading = GetEnumNameByKey("lop-pi.field", field);
      Context.File.SetPropertyValue(item1, "panel.column-heading", heading);
    }

    private void AddSpacer(XmlElement lopItems)
    {
      XmlElement item1 = CreateValueElement("lop-sp");
      lopItems.AppendChild(item1);
    }

    private void AddPersonCriteria(XmlElement lopItem)
    {
      // The tree holds a single term, which is either an ancestor criterion or a descendant
      // criterion.
      XmlElement item1 = CreateValueElement("criteria-tree");
      lopItem.AppendChild(item1);
      XmlElement item2 = GetCriteriaTerm();
      item1.AppendChild(item2);
    }

    private XmlElement GetCriteriaTerm()
    {
      // The subject id also ends up in the criterion title, for example "Ancestor of #12".
      string subject = Context.File.GetValueString(DataElement, "chart.subject");

      // The subject is used as read, so an empty subject still yields a title such as "Ancestor of
      // #".
      switch (itemKey)
      {
        case "wizard-add-lop-ancestors":
          var titleAncestor = Context.GetName("criteria-ancestor-of") + " #" + subject;
          XmlElement itemAncestor = CreateValueElement("criteria-ancestor-of");
          Context.File.SetPropertyValue(itemAncestor, "item.title", titleAncestor);
          Context.File.SetPropertyValue(itemAncestor, "criteria.subject", subject);
          // Ancestor criteria also copy the sibling options; descendant criteria do not.
          CopyWizardProperty(itemAncestor, "criteria.max-generations");
          CopyWizardProperty(itemAncestor, "criteria.include-subject");
          CopyWizardProperty(itemAncestor, "criteria.include-spouses");
          CopyWizardProperty(itemAncestor, "criteria.include-siblings");
          CopyWizardProperty(itemAncestor, "criteria.include-sibling-spouses");
          return itemAncestor;
        case "wizard-add-lop-descendants":
          var titleDescendant = Context.GetName("criteria-descendant-of") + " #" + subject;
          XmlElement itemDescendant = CreateValueElement("criteria-descendant-of");
          Context.File.SetPropertyValue(itemDescendant, "item.title", titleDescendant);
          Context.File.SetPropertyValue(itemDescendant, "criteria.subject", subject);
          CopyWizardProperty(itemDescendant, "criteria.max-generations");
          CopyWizardProperty(itemDescendant, "criteria.include-subject");
          CopyWizardProperty(itemDescendant, "criteria.include-spouses");
          return itemDescendant;
      }
      // Any other wizard key throws, so only the two list wizards may reach this class.
      throw new ArgumentException("Unrecognized group key " + itemKey);
    }

    /// <summary>
    /// The itemKey parameter hides the itemKey field here, so the lookup uses the definition key
    /// passed in, such as lop-pi.field, and not the wizard key.
    /// </summary>
    private string GetEnumNameByKey(string itemKey, string enumKey)
    {
      // The cast throws if the definition for this key is not an enum.
      var item = (PropertyDefinitionEnum)Context.Definitions[itemKey];
      return item.GetEnumNameByKey(enumKey);
    }
  }
}
