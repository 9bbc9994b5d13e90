/*
 * Holds one connector-style setting name and its two value constants, top-bottom and right.
 */
namespace PropertyKeys {
	static class ItemBoxPedChart {
		public const string ConnectorStyle = "item-box-ped-chart.connector-style";
		public const string ConnectorStyle_TopBottom = "top-bottom";
		public const string ConnectorStyle_Right = "right";
	}
}
