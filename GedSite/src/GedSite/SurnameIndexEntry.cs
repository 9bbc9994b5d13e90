/*
 * Holds one surname index row: the surname, its index character, the name index page where the
 * surname begins, and its anchor number there. The group key is the character alone, so the pager
 * starts one heading per character.
 */
using CalnoVia.Utility;

namespace GedSite
{
    internal sealed class SurnameIndexEntry : IPagerByGroupsKey
    {
        public SurnameIndexEntry(char surnameCharacter, string surname, int nameIndexPageNumber, int nameIndexTargetNumber)
        {
            SurnameCharacter = surnameCharacter;
            Surname = surname;
            NameIndexPageNumber = nameIndexPageNumber;
            NameIndexTargetNumber = nameIndexTargetNumber;
        }

        public char SurnameCharacter { get; private set; }
        public string Surname { get; private set; }
        public int NameIndexPageNumber { get; private set; }
        /// <summary>
        /// This is the running number from SurnameIndexPageHandler.AddSurname and forms the "s"
        /// anchor on the name index page.
        /// </summary>
        public int NameIndexTargetNumber { get; private set; }
        public string GroupKey { get { return SurnameCharacter.ToString(); } }

        public string SurnameForDisplay(string missingSurname)
        {
            if (Surname.Length == 0)
                return missingSurname;
            return Surname;
        }

        public override string ToString()
        {
            return $"GK:'{GroupKey}' S:'{Surname}' PN:{NameIndexPageNumber} TN:{NameIndexTargetNumber}";
        }
    }
}
