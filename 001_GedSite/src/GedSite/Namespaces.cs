// Namespaces that files of the program import but take no type from; each must exist for those
// using directives to compile.

namespace GedSite.Common
{
    internal static class CommonNamespace
    {
    }
}

namespace GedSite.Utility
{
    internal static class UtilityNamespace
    {
    }
}
