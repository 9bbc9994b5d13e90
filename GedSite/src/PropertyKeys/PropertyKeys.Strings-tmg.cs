/*
 * Holds one key string, "strings-tmg.unknown-format", for its group.
 */
namespace PropertyKeys
{
    static class StringsTmg
    {
        public const string UnknownFormat = "strings-tmg.unknown-format";
    }
}
