/*
 * Adds a family-explorer control record for each person. The icon and text options are parsed once
 * from the item's format string, and the button label is looked up once. Each record carries the
 * person's ID and gender.
 */
using System.Xml;

namespace GedSite
{
  internal sealed class PersonEntryFamilyExplorer : PersonEntry
  {
    private string text;
    private bool showIcon;

    public string NameFormat { get; private set; }

    public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
    {
      base.Initialize(outputContext, valueElement, id);
      string buttonType = _pc.File.GetValueString(valueElement, "pe-item-family-explorer.format");
      // This is a substring test, so a format containing both "icon" and "text" turns on both.
      showIcon = !buttonType.IndexOf("icon").Equals(-1);
      // Without "text" in the format, the text field stays null and the record is built with no
      // label.
      if (!buttonType.IndexOf("text").Equals(-1))
        text = _pc.GetStringsValue("strings-family-explorer.button-label");
      NameFormat = _pc.File.GetValueString(valueElement, "pe-item-family-explorer.name-format");
    }

    public override void AddFormatData(PersonEntrySubject subject)
    {
      // The settings from Initialize are combined here with the person's ID and gender.
      FormatDataFamilyExplorer link = new FormatDataFamilyExplorer(subject.Person.ID, subject.Person.Gender, showIcon, text);
      subject.DataRecords.Add(link);
    }
  }
}
