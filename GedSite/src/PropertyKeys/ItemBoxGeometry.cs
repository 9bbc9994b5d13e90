/*
 * Names five size settings for item boxes, each prefixed "item-box-geometry.", using the same
 * member names as ItemBoxRelGeometry.
 */
namespace PropertyKeys {
	static class ItemBoxGeometry {
		public const string ConnectorOffset = "item-box-geometry.connector-offset";
		public const string ConnectorWidth = "item-box-geometry.connector-width";
		public const string Height = "item-box-geometry.height";
		public const string RowLeading = "item-box-geometry.row-leading";
		public const string Width = "item-box-geometry.width";
	}
}
