/*
 * Holds one name that shares its tail with Item.RemoveLeadingWhitespace but not its prefix.
 */
namespace PropertyKeys {
	static class ItemPersonEvents {
		public const string RemoveLeadingWhitespace = "item-person-events.remove-leading-whitespace";
	}
}
