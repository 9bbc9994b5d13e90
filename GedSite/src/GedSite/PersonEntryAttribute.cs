/*
 * Adds a labelled field to a person's entry when that person has a non-empty value for a
 * configured attribute and passes the optional filter. The field shows either the attribute's own
 * value or fixed configured text, depending on the "show-value" setting.
 */
using System.Xml;

using CalnoVia.Genealogy;

namespace GedSite
{
	internal sealed class PersonEntryAttribute : PersonEntry
	{
		string _name;
		string _label;
		bool _showValue;
		string _text;
		bool _openNewContainer;
		string _cssClass;

		public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
		{
			base.Initialize(outputContext, valueElement, id);
			_name = _pc.File.GetValueString(valueElement, "pe-item-attribute.name");
			_label = _pc.File.GetValueString(valueElement, "pe-item-attribute.label").Trim();
			_showValue = _pc.File.GetValueBoolean(valueElement, "pe-item-attribute.show-value", false);
			_text = _pc.File.GetValueString(valueElement, "pe-item-attribute.text");
			_openNewContainer = GetOpenNewContainer(_pc, valueElement);
			_cssClass = _pc.File.GetValueString(valueElement, "item.css-class");
		}

		/// <summary>
		/// Subjects without the attribute, or rejected by PersonFilter, get no record. A null
		/// filter admits everyone.
		/// </summary>
		public override void AddFormatData(PersonEntrySubject subject)
		{
			string attribute = subject.Person.Attributes[_name];

			if (!string.IsNullOrEmpty(attribute))
			{
				if (PersonFilter == null || PersonFilter.Evaluate(subject.Person))
				{
					if (_showValue)
					{
						subject.DataRecords.Add(
							new FormatDataField(_label, attribute, _cssClass, _openNewContainer));
					}
					else
					{
						subject.DataRecords.Add(
							new FormatDataField(_label, _text, _cssClass, _openNewContainer));
					}
				}
			}
		}
	}
}
