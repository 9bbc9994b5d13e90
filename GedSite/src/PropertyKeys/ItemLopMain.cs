/*
 * Names two settings under item-lop-main.: count-template and people-per-table.
 */
namespace PropertyKeys {
	static class ItemLopMain {
		public const string CountTemplate = "item-lop-main.count-template";
		public const string PeoplePerTable = "item-lop-main.people-per-table";
	}
}
