/*
 * Names search settings under item-search.. Method has two value constants, basic and regex, and
 * ShowMethod is a separate name.
 */
namespace PropertyKeys {
	static class ItemSearch {
		public const string HelpText = "item-search.help-text";
		public const string ItemsPerPage = "item-search.items-per-page";
		public const string MatchDiacritics = "item-search.match-diacritics";
		public const string MaxPages = "item-search.max-pages";
		public const string Method = "item-search.method";
		public const string Method_Basic = "basic";
		public const string Method_Regex = "regex";
		public const string ShowMethod = "item-search.show-method";
	}
}
