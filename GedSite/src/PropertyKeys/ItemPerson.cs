/*
 * Holds one setting name, "item-person.picklist", in its own class.
 */
namespace PropertyKeys {
	static class ItemPerson {
		public const string Picklist = "item-person.picklist";
	}
}
