/*
 * Adds an empty div whose class is gs-pe-clear- followed by the configured clear value. The record
 * is built once in Initialize, and the same instance is added for every subject.
 */
using System.Xml;
using CalnoVia.Genealogy;

namespace GedSite;

internal class PersonEntryClear : PersonEntry
{
	protected FormatDataText dataRecord;
	
	public override void Initialize(OutputContext outputContext, System.Xml.XmlElement valueElement, int id)
	{
		base.Initialize(outputContext, valueElement, id);
		
		var align = _pc.File.GetValueString(valueElement, "pe-item-clear.clear");
		
		dataRecord = new FormatDataText("<div class=\"gs-pe-clear-" + align + "\"></div>");
	}
	
	public override void AddFormatData(PersonEntrySubject subject)
	{
		subject.DataRecords.Add(dataRecord);
	}
}
