/*
 * Holds five key strings prefixed "strings-build.": a message key and four keys named as prefixes
 * or a suffix.
 */
namespace PropertyKeys
{
    static class StringsBuild
    {
        public const string DatePrefix = "strings-build.date-prefix";
        public const string DbPrefix = "strings-build.db-prefix";
        public const string Message = "strings-build.message";
        public const string PersonCountSuffix = "strings-build.person-count-suffix";
        public const string TimePrefix = "strings-build.time-prefix";
    }
}
