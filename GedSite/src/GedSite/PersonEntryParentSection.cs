using CalnoVia.Genealogy;

namespace GedSite
{
    /// <summary>
    /// The subject's father and mother, each the filter lets be shown, with the parent-section
    /// heading when the item's title is shown.
    /// </summary>
    internal sealed class PersonEntryParentSection : PersonEntry
    {
        public override void AddFormatData(PersonEntrySubject subject)
        {
            Person? father = GetParent(subject.Person.Father);
            Person? mother = GetParent(subject.Person.Mother);
            // Returning before the heading means a heading is never written without at least one
            // parent under it.
            if (father == null && mother == null)
            {
                return;
            }
            string heading = _pc.GetStringsValue("strings-person-entry.parent-section-heading");
            // An empty heading string writes no heading record, but the parent records still
            // follow.
            if (!string.IsNullOrEmpty(heading))
            {
                subject.DataRecords.Add(new FormatDataHeading(heading));
            }
            // The father always comes before the mother.
            if (father != null)
            {
                subject.DataRecords.Add(GetRecord(father, "strings-person-entry.father-label"));
            }
            if (mother != null)
            {
                subject.DataRecords.Add(GetRecord(mother, "strings-person-entry.mother-label"));
            }
        }

        private Person? GetParent(Person? parent)
        {
            // A missing parent and one the filter hides both come back as null, so the caller
            // treats them the same.
            return parent != null && _oc.PersonFilter.ShowPersonByArea(parent, PersonFilterArea.ParentsAndSibling) ? parent : null;
        }

        private FormatDataPersonParent GetRecord(Person parent, string labelKey)
        {
            string name = parent.Name.Format(null, CalnoVia.Utility.PartsFormatType.Inner);
            string lifespan = _oc.DateFormats.FamilySectionLifespan.Format(parent.Birth, parent.Death);
            return new FormatDataPersonParent(parent, _oc.NameIcons.GetIcons(NameIconContext.ParentName, parent, _oc.PersonLink.GetLinkOrName(parent.ID, name)), lifespan, _pc.GetStringsValue(labelKey));
        }
    }
}
