/*
 * Holds two date-format setting names and a range setting whose two value constants are day and
 * month.
 */
namespace PropertyKeys {
	static class ItemCalendar {
		public const string DateFormatExact = "item-calendar.date-format-exact";
		public const string DateFormatOther = "item-calendar.date-format-other";
		public const string Range = "item-calendar.range";
		public const string Range_Day = "day";
		public const string Range_Month = "month";
	}
}
