/*
 * Turns a person's ethnicity breakdown into a labelled list on the person page. Initialize reads
 * the title, list type, container flag, source tag and unknown-ethnicity text from the item's
 * settings and builds one Ethnicities lookup. AddFormatData queries that lookup for each person
 * and appends a single FormatDataList.
 */
using System.Collections.Generic;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Xml;

namespace GedSite
{
  internal sealed class PersonEntryEthnicity : PersonEntry
  {
    private Ethnicities _ethnicities;
    private string _label;
    private FormatDataListType _listType;
    private bool _openNewContainer;

    public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
    {
      base.Initialize(outputContext, valueElement, id);
      _label = _pc.File.GetValueString(valueElement, "item.title");
      _listType = FormatDataList.GetListType(_pc, valueElement);
      _openNewContainer = GetOpenNewContainer(_pc, valueElement);
      string tag = _pc.File.GetValueString(valueElement, "pe-item-ethnicity.tag");
      string unknownEthi = _pc.File.GetValueString(valueElement, "pe-item-ethnicity.unknown-ethnicity");
      IEthnicityReader ethnicityReader = new EthnicityReader(tag);
      // Built once per entry and reused for every subject passed to AddFormatData.
      _ethnicities = new Ethnicities(ethnicityReader, unknownEthi);
    }

    public override void AddFormatData(PersonEntrySubject subject)
    {
      List<EthnicityValue> valuesList = _ethnicities.GetEthnicityAsList(subject.Person.ID);
      // People with no ethnicity values get no record at all, not an empty list.
      if (valuesList.Count == 0)
        return;
      List<string> items = new List<string>();
      // Only a single value of exactly 100 is shown as the bare name. Any other case, including
      // one value below 100, gets percentage prefixes.
      if (valuesList.Count == 1 && valuesList[0].Percentage == 100)
      {
        items.Add(valuesList[0].Name);
      }
      else
      {
        for (int index = 0; index < valuesList.Count; ++index)
        {
          EthnicityValue ethValue = valuesList[index];
          // F2 gives two decimals in the current culture. For example, 37.5 and Irish become
          // "37.50% Irish".
          items.Add($"{ethValue.Percentage:F2}% {ethValue.Name}");
        }
      }
      subject.DataRecords.Add(new FormatDataList(_label, items, _listType, "pe-item-ethnicity", _openNewContainer));
    }
  }
}
