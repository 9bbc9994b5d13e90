/*
 * Adds a "last edited" field for a person from their change date, using the page's entry date
 * format. When the stored date carries time or fractional seconds, a time suffix in the site
 * culture is appended. Nothing is added when the change date is empty.
 */
using System;
using System.Globalization;
using System.Xml;
using CalnoVia.Genealogy;

namespace GedSite
{
  internal sealed class PersonEntryLastEdited : PersonEntry
  {
    private string _cssClass;
    private string _label;
    private bool _openNewContainer;
    private String _timeFormat;
    private String _timeFractionFormat;

    public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
    {
      base.Initialize(outputContext, valueElement, id);

      NumberFormatInfo nf = outputContext.SiteCulture.NumberFormat;
      // The leading space separates the time from the date text it is appended to.
      _timeFormat = " HH:mm:ss";
      // With a comma separator, this gives " HH:mm:ss,FFF", so 14:03:07.250 renders as "
      // 14:03:07,25" because FFF drops trailing zeros.
      _timeFractionFormat = _timeFormat + nf.NumberDecimalSeparator + "FFF";

      _label = _pc.GetStringsValue("strings-person-entry.last-edited");
      _openNewContainer = GetOpenNewContainer(_pc, valueElement);
      _cssClass = _pc.File.GetValueString(valueElement, "item.css-class");
    }

    public override void AddFormatData(PersonEntrySubject subject)
    {
      DateTimeDepth changeDate = subject.Person.ChangeDate;

      String time = String.Empty;
      if (changeDate.Depth != DateDepth.Empty)
      {
        GenDateRange genDateRange = new GenDateRange(changeDate.DateTime);
        String value = genDateRange.Format(_oc.DateFormats.PersonEntryDate, _oc.Date1FormatInformation, _oc.Date2FormatInformation);
        // Time depth adds seconds, and Fraction depth adds fractional seconds too. Any other
        // non-empty depth shows the date only.
        if (changeDate.Depth == DateDepth.Time)
        {
          time = changeDate.DateTime.ToString(_timeFormat, _oc.SiteCulture);
        }
        else if (changeDate.Depth == DateDepth.Fraction)
        {
          time = changeDate.DateTime.ToString(_timeFractionFormat, _oc.SiteCulture);
        }
        subject.DataRecords.Add(new FormatDataField(_label, value + time, _cssClass, _openNewContainer));
      }
    }
  }
}
