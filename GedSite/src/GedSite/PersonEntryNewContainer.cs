namespace GedSite
{
    /// <summary>Ends the current container, so the records after it start a new one.</summary>
    internal sealed class PersonEntryNewContainer : PersonEntry
    {
        public override void AddFormatData(PersonEntrySubject subject)
        {
            subject.DataRecords.Add(new FormatDataText(string.Empty, true));
        }
    }
}
