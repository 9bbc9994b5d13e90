// Files of the SDF converter import the top-level namespace "ScriptLibrary" and take no type from
// it; it must exist for those using directives to compile.

namespace ScriptLibrary
{
    internal static class ScriptLibraryNamespace
    {
    }
}
