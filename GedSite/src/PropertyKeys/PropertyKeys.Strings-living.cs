/*
 * Holds two one-letter keys, F and T, under "strings-living.".
 */
namespace PropertyKeys
{
    static class StringsLiving
    {
        public const string F = "strings-living.f";
        public const string T = "strings-living.t";
    }
}
