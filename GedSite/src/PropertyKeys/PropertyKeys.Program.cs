/*
 * Holds one key string, "program.credit", for the program group.
 */
namespace PropertyKeys
{
    static class Program
    {
        public const string Credit = "program.credit";
    }
}
