/*
 * Holds one key string, "strings-calendar.no-events", for its group.
 */
namespace PropertyKeys
{
    static class StringsCalendar
    {
        public const string NoEvents = "strings-calendar.no-events";
    }
}
