/*
 * Names the site title, site subtitle and include-subtitle settings under main..
 */
namespace PropertyKeys {
	// Used in layout templates
	static class Main {
		public const string IncludeSubtitle = "main.include-subtitle";
		public const string SiteSubtitle = "main.site-subtitle";
		public const string SiteTitle = "main.site-title";
	}
}
