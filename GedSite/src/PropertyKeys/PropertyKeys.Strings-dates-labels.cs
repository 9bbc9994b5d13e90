/*
 * Holds three date label keys prefixed "strings-dates-labels.": two lifespan keys and a marriage
 * key.
 */
namespace PropertyKeys
{
    static class StringsDatesLabels
    {
        public const string LifespanBirth = "strings-dates-labels.lifespan-birth";
        public const string LifespanDeath = "strings-dates-labels.lifespan-death";
        public const string Marriage = "strings-dates-labels.marriage";
    }
}
