/*
 * Holds three one-letter keys, F, M and U, under "strings-gender.".
 */
namespace PropertyKeys
{
    static class StringsGender
    {
        public const string F = "strings-gender.f";
        public const string M = "strings-gender.m";
        public const string U = "strings-gender.u";
    }
}
