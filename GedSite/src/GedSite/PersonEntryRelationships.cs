using System.Xml;
using CalnoVia.Genealogy;

namespace GedSite
{
    /// <summary>
    /// One line naming the subject's parents ("son of {0}", "daughter of {0}" or "child of {0}" from
    /// "strings-relationships") and one per partner ("partner of {0}"), each name a link when the
    /// person has a page. Only people the filter lets be shown are named.
    /// </summary>
    internal sealed class PersonEntryRelationships : PersonEntry
    {
        private bool _openNewContainer;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            _openNewContainer = GetOpenNewContainer(_pc, valueElement);
        }

        public override void AddFormatData(PersonEntrySubject subject)
        {
            Person person = subject.Person;
            var lines = new List<string>();

            var parents = new List<string>();
            // The father is checked first, so he is always named before the mother. A missing or
            // hidden parent is simply left out.
            foreach (Person? parent in new[] { person.Father, person.Mother })
            {
                if (parent != null && _oc.PersonFilter.ShowPersonByArea(parent, PersonFilterArea.ParentsAndSibling))
                {
                    parents.Add(GetLink(parent));
                }
            }
            if (parents.Count > 0)
            {
                // Only uppercase 'M' and 'F' match. Any other character, lowercase included, gets
                // the child-of wording.
                string key = person.Gender switch
                {
                    'M' => "strings-relationships.son-of-format",
                    'F' => "strings-relationships.daughter-of-format",
                    _ => "strings-relationships.child-of-format",
                };
                // The separator is already an HTML entity because the lines are written as markup.
                // For example, two parents give "A &amp; B" in place of {0}.
                lines.Add(string.Format(_pc.GetStringsValue(key), string.Join(" &amp; ", parents)));
            }

            // One line per family where the person is a parent. A spouse shared by two families
            // gives two lines, and a family with no spouse gives none.
            foreach (Family family in person.GetFamiliesWhereParent())
            {
                Participant? partner = family.Participants.GetSpouseOf(person);
                if (partner != null && _oc.PersonFilter.ShowPersonByArea(partner.Person, PersonFilterArea.FamilyPartner))
                {
                    lines.Add(string.Format(_pc.GetStringsValue("strings-relationships.partner-of-format"), GetLink(partner.Person)));
                }
            }

            if (lines.Count > 0)
            {
                // The label and the row-separated layout are fixed here, not taken from settings.
                subject.DataRecords.Add(new FormatDataList(string.Empty, lines, FormatDataListType.RowSeparated, "gs-pe-relationships", _openNewContainer));
            }
        }

        private string GetLink(Person person)
        {
            return _oc.PersonLink.GetLinkOrName(person.ID, person.Name.Format(null, CalnoVia.Utility.PartsFormatType.Inner));
        }
    }
}
