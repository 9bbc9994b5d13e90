/*
 * Wraps one tagged name for the paged name index, taking its surname (empty when the name has
 * none) and the index character derived from that surname. The group key joins character and
 * surname, so the pager starts a new surname group whenever either changes.
 */
using CalnoVia.Genealogy;
using CalnoVia.Utility;

namespace GedSite
{
    internal sealed class NameIndexEntry : IPagerByGroupsKey
    {
        public NameIndexEntry(TagName tagName, char missingSurnameCharacter)
        {
            TagName = tagName;
            Surname = tagName.Parts["Surname"] ?? string.Empty;
            SurnameIndexCharacter = TagName.SurnameIndexCharacter(Surname, missingSurnameCharacter);
        }

        public TagName TagName { get; private set; }
        public char SurnameIndexCharacter { get; private set; }
        public string Surname { get; private set; }

        public string GroupKey
        {
            get
            {
                return $"{SurnameIndexCharacter}{Surname}";
            }
        }

        public string SurnameForDisplay(string missingSurname)
        {
            // An empty surname is shown as the placeholder text the caller passes in.
            if (Surname.Length == 0)
                return missingSurname;
            return Surname;
        }

        public override string ToString()
        {
            return $"GK:'{GroupKey}' S:'{Surname}' N:'{TagName.Format()}'";
        }
    }
}
