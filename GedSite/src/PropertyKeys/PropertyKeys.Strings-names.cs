/*
 * Holds four name key strings prefixed "strings-names.": three for missing name parts, one of them
 * a single character, and one for a private name.
 */
namespace PropertyKeys
{
    static class StringsNames
    {
        public const string MissingGiven = "strings-names.missing-given";
        public const string MissingSurname = "strings-names.missing-surname";
        public const string MissingSurnameCharacter = "strings-names.missing-surname-character";
        public const string PrivateName = "strings-names.private-name";
    }
}
