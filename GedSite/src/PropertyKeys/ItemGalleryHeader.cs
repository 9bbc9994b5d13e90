/*
 * Names layout and paging settings under item-gallery-header., with SortSequence taking one of
 * five value constants.
 */
namespace PropertyKeys {
	static class ItemGalleryHeader {
		public const string AllPagesContent = "item-gallery-header.all-pages-content";
		public const string BoxHeight = "item-gallery-header.box-height";
		public const string BoxWidth = "item-gallery-header.box-width";
		public const string FirstPageContent = "item-gallery-header.first-page-content";
		public const string ItemsPerPage = "item-gallery-header.items-per-page";
		public const string SortSequence = "item-gallery-header.sort-sequence";
		/// <summary>
		/// "title" is the tail of "short-title", so only a whole-string comparison keeps these two
		/// sort values apart.
		/// </summary>
		public const string SortSequence_Caption = "caption";
		public const string SortSequence_Date = "date";
		public const string SortSequence_Filename = "filename";
		public const string SortSequence_Title = "title";
		public const string SortSequence_ShortTitle = "short-title";
		public const string ThumbHeight = "item-gallery-header.thumb-height";
		public const string ThumbWidth = "item-gallery-header.thumb-width";
	}
}
