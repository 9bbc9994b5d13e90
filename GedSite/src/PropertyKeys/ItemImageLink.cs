/*
 * Names the settings for an image link. Type has three value constants (none, person and url), and
 * Id, Picklist and Url are separate names beside it.
 */
namespace PropertyKeys {
	static class ItemImageLink {
		public const string AddReference = "item-image-link.add-reference";
		public const string Id = "item-image-link.id";
		public const string Picklist = "item-image-link.picklist";
		public const string Type = "item-image-link.type";
		public const string Type_None = "none";
		public const string Type_Person = "person";
		public const string Type_Url = "url";
		public const string Url = "item-image-link.url";
	}
}
