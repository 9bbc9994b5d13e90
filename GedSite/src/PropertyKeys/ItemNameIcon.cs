/*
 * Names settings under item-name-icon.: an image, four Loc names ending in child, index, parent
 * and subject name, a tool tip, and a position with two value constants.
 */
namespace PropertyKeys {
	static class ItemNameIcon {
		public const string Image = "item-name-icon.image";
		public const string LocChildName = "item-name-icon.loc-child-name";
		public const string LocIndexName = "item-name-icon.loc-index-name";
		public const string LocParentName = "item-name-icon.loc-parent-name";
		public const string LocSubjectName = "item-name-icon.loc-subject-name";
		public const string Position = "item-name-icon.position";
		public const string Position_AfterName = "after-name";
		public const string Position_BeforeName = "before-name";
		public const string ToolTip = "item-name-icon.tool-tip";
	}
}
