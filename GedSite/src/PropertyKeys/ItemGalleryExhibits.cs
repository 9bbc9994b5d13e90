/*
 * Lists setting names for choosing exhibits, all prefixed "item-gallery-exhibits.". Six fields
 * (caption, filename, filepath, note, short title and title) each get the same trio of names: a
 * Filter, a FilterText and an Operator. A further field would fit the pattern only with all three.
 * The Parent names cover citation, filters, person, place, source and tag, and PersonPrimary has
 * three value constants.
 */
namespace PropertyKeys {
	static class ItemGalleryExhibits {
		/// <summary>
		/// Within each trio, the Filter and FilterText names differ only by the trailing "-text",
		/// as in caption-filter and caption-filter-text.
		/// </summary>
		public const string CaptionFilter = "item-gallery-exhibits.caption-filter";
		public const string CaptionFilterText = "item-gallery-exhibits.caption-filter-text";
		public const string CaptionOperator = "item-gallery-exhibits.caption-operator";
		public const string FilenameFilter = "item-gallery-exhibits.filename-filter";
		public const string FilenameFilterText = "item-gallery-exhibits.filename-filter-text";
		public const string FilenameOperator = "item-gallery-exhibits.filename-operator";
		public const string FilepathFilter = "item-gallery-exhibits.filepath-filter";
		public const string FilepathFilterText = "item-gallery-exhibits.filepath-filter-text";
		public const string FilepathOperator = "item-gallery-exhibits.filepath-operator";
		public const string NoteFilter = "item-gallery-exhibits.note-filter";
		public const string NoteFilterText = "item-gallery-exhibits.note-filter-text";
		public const string NoteOperator = "item-gallery-exhibits.note-operator";
		public const string ParentCitation = "item-gallery-exhibits.parent-citation";
		public const string ParentFilters = "item-gallery-exhibits.parent-filters";
		public const string ParentPerson = "item-gallery-exhibits.parent-person";
		public const string ParentPlace = "item-gallery-exhibits.parent-place";
		public const string ParentSource = "item-gallery-exhibits.parent-source";
		public const string ParentTag = "item-gallery-exhibits.parent-tag";
		/// <summary>
		/// The value strings match Item.TagFilterPrimary_Both, TagFilterPrimary_PrimaryOnly and
		/// TagFilterPrimary_NotPrimary letter for letter.
		/// </summary>
		public const string PersonPrimary = "item-gallery-exhibits.person-primary";
		public const string PersonPrimary_Both = "both";
		public const string PersonPrimary_PrimaryOnly = "primary-only";
		public const string PersonPrimary_NotPrimary = "not-primary";
		public const string ShortTitleFilter = "item-gallery-exhibits.short-title-filter";
		public const string ShortTitleFilterText = "item-gallery-exhibits.short-title-filter-text";
		public const string ShortTitleOperator = "item-gallery-exhibits.short-title-operator";
		public const string TitleFilter = "item-gallery-exhibits.title-filter";
		public const string TitleFilterText = "item-gallery-exhibits.title-filter-text";
		public const string TitleOperator = "item-gallery-exhibits.title-operator";
	}
}
