namespace GedSite
{
    /// <summary>Puts the subject's name heading (name and lifespan) at this place of the entry list.</summary>
    internal sealed class PersonEntrySubjectName : PersonEntry
    {
        private static readonly FormatDataSubjectName _record = new();

        public override void AddFormatData(PersonEntrySubject subject)
        {
            subject.DataRecords.Add(_record);
        }
    }
}
