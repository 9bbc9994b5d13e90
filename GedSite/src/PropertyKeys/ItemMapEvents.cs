/*
 * Names the event-map settings under item-map-events., covering line, icon, coordinates, place
 * note and marker order.
 */
namespace PropertyKeys {
	static class ItemMapEvents {
		public const string AddLine = "item-map-events.add-line";
		public const string IconFile = "item-map-events.icon-file";
		public const string LineColor = "item-map-events.line-color";
		public const string LineWidth = "item-map-events.line-width";
		/// <summary>
		/// The two marker orders, by-date and by-name, are the same strings as Item's
		/// TagSetSort_ByDate and PeopleSort_ByName.
		/// </summary>
		public const string MarkerSequence = "item-map-events.marker-sequence";
		public const string MarkerSequence_ByDate = "by-date";
		public const string MarkerSequence_ByName = "by-name";
		public const string ShowCoordinates = "item-map-events.show-coordinates";
		public const string ShowPlaceNote = "item-map-events.show-place-note";
	}
}
