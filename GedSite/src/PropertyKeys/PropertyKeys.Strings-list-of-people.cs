/*
 * Holds one key string, "strings-list-of-people.count-template", for its group.
 */
namespace PropertyKeys
{
    static class StringsListOfPeople
    {
        public const string CountTemplate = "strings-list-of-people.count-template";
    }
}
