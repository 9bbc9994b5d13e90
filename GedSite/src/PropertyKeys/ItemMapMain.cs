namespace PropertyKeys {
	// See also item-map-map
	static class ItemMapMain {
		// See also item-map-map.map-service.
		public const string Height = "item-map-main.height";
		/// <summary>
		/// The map service itself is chosen by ItemMapMap.MapService, not here.
		/// </summary>
		public const string Width = "item-map-main.width";
	}
}
