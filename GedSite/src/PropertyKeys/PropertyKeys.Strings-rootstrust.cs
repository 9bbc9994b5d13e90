/*
 * Holds two key strings, are-were and is-was, under "strings-rootstrust.".
 */
namespace PropertyKeys
{
    static class StringsRootstrust
    {
        public const string AreWere = "strings-rootstrust.are-were";
        public const string IsWas = "strings-rootstrust.is-was";
    }
}
