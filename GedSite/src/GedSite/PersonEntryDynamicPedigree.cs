/*
 * Adds a link from a person entry to the dynamic pedigree page, passing the person's ID and a
 * generation count in the query string. The link is rendered as a button, a field or a text link
 * according to the configured output type. No link is added when no page file name is configured,
 * or when the person has no parent shown in the tree area and no families.
 */
using System;
using System.Xml;

using System.Web;
using CalnoVia.Genealogy;
using CalnoVia.Text;

namespace GedSite;

internal sealed class PersonEntryDynamicPedigree : PersonEntry
{
	private string _title;
	private string _itemType;
	private string _fileName;
	private string _generations;
	private bool _openNewContainer;
	private string _buttonClass;
	private string _iconHtml;

	public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
	{
		base.Initialize(outputContext, valueElement, id);
		
		_title = _pc.File.GetValueString(valueElement, "item.title");
		_itemType = _pc.File.GetValueString(valueElement, "pe-item-dyn-ped.output-type");

		_fileName = UserItemDynamicPedigree.GetFileName(_pc);
		
		var temp = _pc.File.GetValueInt(valueElement, "item.dyn-ped-generations", false);
		// The absolute value is clamped to 3 through 5, so -7 gives 5 and 1 gives 3.
		_generations = Math.Max(Math.Min(Math.Abs(temp), 5), 3).ToString();

		_openNewContainer = GetOpenNewContainer(_pc, valueElement);

		if (_itemType.Equals("button"))
		{
			var buttonFormat = _pc.File.GetValueString(valueElement, "pe-item-dyn-ped.button-format");
			_buttonClass = $"gs-pe-ip-button gs-pe-ip-button-{buttonFormat}";
			if (buttonFormat.Contains("icon"))
			{
				_iconHtml = "<div class=\"fex-open-icon\"></div>";
			}
			else
			{
				_iconHtml = string.Empty;
			}
			// A button format without text leaves only the icon, if there is one, inside the link.
			if (!buttonFormat.Contains("text"))
			{
				_title = string.Empty;
			}
		}
	}

	public override void AddFormatData(PersonEntrySubject subject)
	{
		if (_fileName.IsNullOrEmpty())
		{
			return;
		}

		if (HasNoData(subject))
		{
			return;
		}
		
		// The ampersand is written as &amp; because the value goes into an HTML attribute.
		string href = $"href=\"../up/{_fileName}?p={subject.Person.ID}&amp;g={_generations}\"";

		// Any other output type adds no record.
		switch (_itemType)
		{
			case "button":
				string markup = $"<a class=\"{_buttonClass}\" {href}>{_iconHtml}{_title}</a>";
				subject.DataRecords.Add(new FormatDataText(markup));
				return;

			case "field":
				string fieldMarkup = $"<a class=\"gs-pe-ip-field-link\" {href}>{_title}</a>";
				subject.DataRecords.Add(new FormatDataField(string.Empty, fieldMarkup, "gs-pe-ip-field", _openNewContainer));
				return;

			case "text":
				string textMarkup = $"<a class=\"gs-pe-ip-text-link\" {href}>{_title}</a>";
				subject.DataRecords.Add(new FormatDataText(textMarkup));
				return;
		}
	}
	
	private bool HasNoData(PersonEntrySubject subject)
	{
		var person = subject.Person;
		
		if (PersonShown(person.Father, PersonFilterArea.Tree))
			return false;
			
		if (PersonShown(person.Mother, PersonFilterArea.Tree))
			return false;
			
		// Families are counted without the person filter, unlike the parents.
		if (person.Families.Count > 0)
			return false;
			
		return true;
	}
	
	private bool PersonShown(Person person, PersonFilterArea filterArea)
	{
		return person != null && _oc.PersonFilter.ShowPersonByArea(person, filterArea);
	}
}
