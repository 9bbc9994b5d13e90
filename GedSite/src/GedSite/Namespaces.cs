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

namespace ScriptLibrary
{
    internal static class ScriptLibraryNamespace
    {
    }
}

namespace CalnoVia.Collections
{
    internal static class CollectionsNamespace
    {
    }
}

namespace CalnoVia.Extensions
{
    internal static class ExtensionsNamespace
    {
    }
}

namespace CalnoVia.Include
{
    internal static class IncludeNamespace
    {
    }
}

namespace CalnoVia.Support
{
    internal static class SupportNamespace
    {
    }
}

namespace CalnoVia.Web
{
    internal static class WebNamespace
    {
    }
}
