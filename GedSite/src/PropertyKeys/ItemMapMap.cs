/*
 * Names map settings under item-map-map.. Item-list position, map service and map type have value
 * constants. Center coordinates, script, zoom and marker clusters are names without any.
 */
namespace PropertyKeys {
	// See also item-map-main
	static class ItemMapMap {
		public const string CenterLatitude = "item-map-map.center-latitude";
		public const string CenterLongitude = "item-map-map.center-longitude";
		public const string ItemList = "item-map-map.item-list";
		public const string ItemList_None = "none";
		public const string ItemList_Left = "left";
		public const string ItemList_Right = "right";
		public const string MapScript = "item-map-map.map-script";
		public const string MapService = "item-map-map.map-service";
		/// <summary>
		/// Two service values, bing and google, are listed here, and nothing in this class ties a
		/// map type value to one service.
		/// </summary>
		public const string MapService_Bing = "bing";
		public const string MapService_Google = "google";
		public const string MapType = "item-map-map.map-type";
		public const string MapType_Road = "road";
		public const string MapType_Aerial = "aerial";
		public const string MapType_Hybrid = "hybrid";
		public const string MapType_Terrain = "terrain";
		public const string MapZoom = "item-map-map.map-zoom";
		public const string UseMarkerClusters = "item-map-map.use-marker-clusters";
	}
}
