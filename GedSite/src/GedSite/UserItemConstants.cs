namespace GedSite
	{
	/// <summary>
	/// UserItemConstants are values used in multiple places the reader, the writer, the reference editor, the
	/// WYSIWYG editor, and the compiler. Things that are local to one of those generally don't appear here but
	/// instead are kept in the same file as the user item or user item editor.
	/// </summary>
	public static class UserItemConstants
		{
		/// <summary>
		/// These strings are shared by the reader, writer and editors; changing one breaks stored
		/// user items that use the old value.
		/// </summary>
		public const string kUserItemSectionHead=				"head";
		public const string kUserItemSectionHeader=				"header";
		public const string kUserItemSectionContent=			"content";
		public const string kUserItemSectionSideBar=			"sidebar";
		public const string kUserItemSectionExtra=				"extra";
		public const string kUserItemSectionFooter=				"footer";
		}
	}
