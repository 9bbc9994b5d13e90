/*
 * Holds eight key strings prefixed "strings-places.": two info-link keys, four prefix keys for at,
 * detail, in and no-detail, and two suffix keys for single-part and multi-part places.
 */
namespace PropertyKeys
{
    static class StringsPlaces
    {
        public const string InfoLinkText = "strings-places.info-link-text";
        public const string InfoLinkTitle = "strings-places.info-link-title";
        public const string PrefixAt = "strings-places.prefix-at";
        public const string PrefixDetail = "strings-places.prefix-detail";
        public const string PrefixIn = "strings-places.prefix-in";
        public const string PrefixNoDetail = "strings-places.prefix-no-detail";
        public const string SuffixMultiPart = "strings-places.suffix-multi-part";
        public const string SuffixSinglePart = "strings-places.suffix-single-part";
    }
}
