/*
 * Holds four key strings prefixed "strings-child.": HasChildren and the one-letter keys F, M and
 * U.
 */
namespace PropertyKeys
{
    static class StringsChild
    {
        public const string F = "strings-child.f";
        public const string HasChildren = "strings-child.has-children";
        public const string M = "strings-child.m";
        public const string U = "strings-child.u";
    }
}
