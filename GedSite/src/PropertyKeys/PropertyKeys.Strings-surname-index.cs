/*
 * Holds one key string, "strings-surname-index.continued", for its group.
 */
namespace PropertyKeys
{
    static class StringsSurnameIndex
    {
        public const string Continued = "strings-surname-index.continued";
    }
}
