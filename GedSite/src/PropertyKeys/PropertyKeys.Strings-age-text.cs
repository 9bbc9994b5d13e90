/*
 * Holds age-text key strings, all prefixed "strings-age-text.". Besides word keys such as Child,
 * Infant and Stillborn, it has one key for every non-empty combination of the letters y, m, w and
 * d, always in that order: four single letters, six pairs, four triples and ymwd, fifteen in all.
 */
namespace PropertyKeys
{
    static class StringsAgeText
    {
        public const string Child = "strings-age-text.child";
        /// <summary>
        /// Single-letter keys D, M, W and Y sit among longer names in name order, e.g. D beside Day
        /// and M before Md, rather than grouped by letter count.
        /// </summary>
        public const string D = "strings-age-text.d";
        public const string Day = "strings-age-text.day";
        public const string Infant = "strings-age-text.infant";
        /// <summary>
        /// Of the four Label keys, the last two have suffixes ymd and ymwd that match the
        /// letter-combination keys Ymd and Ymwd.
        /// </summary>
        public const string LabelOther = "strings-age-text.label-other";
        public const string LabelWords = "strings-age-text.label-words";
        public const string LabelYmd = "strings-age-text.label-ymd";
        public const string LabelYmwd = "strings-age-text.label-ymwd";
        public const string LessThan = "strings-age-text.less-than";
        public const string M = "strings-age-text.m";
        public const string Md = "strings-age-text.md";
        public const string Month = "strings-age-text.month";
        public const string MoreThan = "strings-age-text.more-than";
        public const string Mw = "strings-age-text.mw";
        public const string Mwd = "strings-age-text.mwd";
        public const string Stillborn = "strings-age-text.stillborn";
        public const string W = "strings-age-text.w";
        public const string Wd = "strings-age-text.wd";
        public const string Week = "strings-age-text.week";
        public const string Y = "strings-age-text.y";
        public const string Yd = "strings-age-text.yd";
        public const string Year = "strings-age-text.year";
        public const string Ym = "strings-age-text.ym";
        public const string Ymd = "strings-age-text.ymd";
        public const string Ymw = "strings-age-text.ymw";
        public const string Ymwd = "strings-age-text.ymwd";
        public const string Yw = "strings-age-text.yw";
        public const string Ywd = "strings-age-text.ywd";
    }
}
