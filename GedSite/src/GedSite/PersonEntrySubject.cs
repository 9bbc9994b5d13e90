using CalnoVia.Genealogy;

namespace GedSite
{
    /// <summary>
    /// The person a page entry is being built for: each person entry adds its records to DataRecords,
    /// which the format then renders in order. Citation numbers are counted per subject.
    /// </summary>
    public sealed class PersonEntrySubject
    {
        public PersonEntrySubject(OutputContext outputContext, Person person)
        {
            Person = person;
            CitationReferences = new CitationReferences(outputContext.CitationRepositories);
            DataRecords = new List<IFormatData>();
        }

        public Person Person { get; }

        public CitationReferences CitationReferences { get; }

        public List<IFormatData> DataRecords { get; }
    }
}
