/*
 * Names slideshow thumbnail settings under item-slideshow-thumbnails., with value constants for
 * list columns and thumbnails position.
 */
namespace PropertyKeys {
	// See also item-slideshow-main
	static class ItemSlideshowThumbnails {
		public const string ListColumns = "item-slideshow-thumbnails.list-columns";
		/// <summary>
		/// Column counts are digit strings "1" to "6", so a numeric use of them needs parsing
		/// first.
		/// </summary>
		public const string ListColumns_1 = "1";
		public const string ListColumns_2 = "2";
		public const string ListColumns_3 = "3";
		public const string ListColumns_4 = "4";
		public const string ListColumns_5 = "5";
		public const string ListColumns_6 = "6";
		public const string ThumbHeight = "item-slideshow-thumbnails.thumb-height";
		public const string ThumbWidth = "item-slideshow-thumbnails.thumb-width";
		public const string ThumbnailsPosition = "item-slideshow-thumbnails.thumbnails-position";
		public const string ThumbnailsPosition_None = "none";
		public const string ThumbnailsPosition_Left = "left";
		public const string ThumbnailsPosition_Right = "right";
	}
}
