/*
 * Mirrors ItemBoxGeometry member for member, but every string starts with
 * "item-box-rel-geometry.", so no key is shared between the two classes.
 */
namespace PropertyKeys {
	static class ItemBoxRelGeometry {
		public const string ConnectorOffset = "item-box-rel-geometry.connector-offset";
		public const string ConnectorWidth = "item-box-rel-geometry.connector-width";
		public const string Height = "item-box-rel-geometry.height";
		public const string RowLeading = "item-box-rel-geometry.row-leading";
		public const string Width = "item-box-rel-geometry.width";
	}
}
