/*
 * Holds two key strings, alpha and choice, under "strings-generations.".
 */
namespace PropertyKeys
{
    static class StringsGenerations
    {
        public const string Alpha = "strings-generations.alpha";
        public const string Choice = "strings-generations.choice";
    }
}
