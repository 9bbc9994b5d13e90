using System.Xml;
using CalnoVia.Genealogy;

namespace GedSite
{
    /// <summary>
    /// Labelled fields about the subject: ID, gender, lifespan and living. Each field's label is its
    /// "pe-item-summary.*" setting; a field with an empty label is left out.
    /// </summary>
    internal sealed class PersonEntrySummary : PersonEntry
    {
        private string _idLabel = string.Empty;
        private string _genderLabel = string.Empty;
        private string _lifespanLabel = string.Empty;
        private string _livingLabel = string.Empty;
        private bool _openNewContainer;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            var file = _pc.File;
            _idLabel = file.GetValueString(valueElement, "pe-item-summary.id");
            _genderLabel = file.GetValueString(valueElement, "pe-item-summary.gender");
            _lifespanLabel = file.GetValueString(valueElement, "pe-item-summary.lifespan");
            _livingLabel = file.GetValueString(valueElement, "pe-item-summary.living");
            _openNewContainer = GetOpenNewContainer(_pc, valueElement);
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            Person person = subject.Person;
            // Only the first field written carries the open-new-container flag, and later fields
            // join its container. If every label is empty, nothing is written.
            bool open = _openNewContainer;
            if (_idLabel.Length > 0)
            {
                // ID, gender and living are shown whatever the filter says. Only the lifespan is
                // checked against it.
                Add(subject, _idLabel, person.ID.ToString(), ref open);
            }
            if (_genderLabel.Length > 0)
            {
                // The gender is lowercased before lookup: 'M' reads "strings-gender.m".
                Add(subject, _genderLabel, _pc.GetStringsValue("strings-gender." + char.ToLowerInvariant(person.Gender)), ref open);
            }
            // When the filter hides the person's text, the lifespan field is left out entirely,
            // label and all.
            if (_lifespanLabel.Length > 0 && _oc.PersonFilter.ShowPersonByArea(person, PersonFilterArea.PersonText))
            {
                Add(subject, _lifespanLabel, _oc.DateFormats.PersonEntryLifespan.Format(person.Birth, person.Death), ref open);
            }
            if (_livingLabel.Length > 0)
            {
                Add(subject, _livingLabel, _pc.GetStringsValue(person.Living ? "strings-living.t" : "strings-living.f"), ref open);
            }
        }

        private void Add(PersonEntrySubject subject, string label, string value, ref bool openNewContainer)
        {
            subject.DataRecords.Add(new FormatDataField(label, value, "gs-pe-summary", openNewContainer));
            // Passed by ref so the cleared flag carries over to the next call.
            openNewContainer = false;
        }
    }
}
