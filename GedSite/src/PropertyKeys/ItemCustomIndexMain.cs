/*
 * Names three settings under item-custom-index-main. LinkTo has two value constants, name-page and
 * surname-page.
 */
namespace PropertyKeys {
	static class ItemCustomIndexMain {
		public const string FirstPageContent = "item-custom-index-main.first-page-content";
		public const string Folder = "item-custom-index-main.folder";
		public const string LinkTo = "item-custom-index-main.link-to";
		public const string LinkTo_NamePage = "name-page";
		public const string LinkTo_SurnamePage = "surname-page";
	}
}
