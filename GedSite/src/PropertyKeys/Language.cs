/*
 * Names the sentence, site and sort language settings; SortLanguage_UseSiteLanguage is the only
 * value constant.
 */
namespace PropertyKeys {
	// Language.SortLanguage will always override these.
	static class Language {
		public const string SentenceLanguage = "language.sentence-language";
		public const string SiteLanguage = "language.site-language";
		public const string SortLanguage = "language.sort-language";
		public const string SortLanguage_UseSiteLanguage = "use-site-language";
	}
}
