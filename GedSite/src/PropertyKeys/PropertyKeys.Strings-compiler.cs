/*
 * Holds one key string, "strings-compiler.label", for its group.
 */
namespace PropertyKeys
{
    static class StringsCompiler
    {
        public const string Label = "strings-compiler.label";
    }
}
