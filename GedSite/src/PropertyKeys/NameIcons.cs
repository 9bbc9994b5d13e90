/*
 * C# forbids a member named the same as its class, hence NameIcons_.
 */
namespace PropertyKeys {
	static class NameIcons {
		public const string NameIcons_ = "name-icons.name-icons";
	}
}
