using CalnoVia.Scripting;

namespace GedSite.Scripting
{
    public static partial class ScriptManager
    {
        /// <summary>
        /// A format script: a child-list format class (e.g. "Narration.cs").
        /// </summary>
        public static Format GetFormatScript(string path, PrepareWithTemplate preparer)
        {
            return Create<Format>(File.ReadAllText(path), preparer, path);
        }
    }
}
