using System.Reflection;
using System.Text;
using CalnoVia.Scripting;
using CalnoVia.Utility;
using GedSite.ScriptLibrary;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace GedSite.Scripting
{
    /// <summary>
    /// Compiles the C# scripts of templates, themes, menus, layouts and page sections at run time
    /// (each wrapped in its template by a PrepareWithTemplate), caches the compiled types by their
    /// source, and holds the stack of contexts the running scripts read.
    /// </summary>
    public static partial class ScriptManager
    {
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

        /// <summary>
        /// Assemblies of the framework that scripts may use besides those already loaded.
        /// </summary>
        private static readonly string[] kFrameworkAssemblies =
        [
            "System.dll", "System.Core.dll", "System.Xml.dll", "System.Xml.Linq.dll", "System.Drawing.dll",
            "System.Web.dll", "Microsoft.CSharp.dll", "Facades/netstandard.dll", "Facades/System.Runtime.dll",
        ];

        /// <summary>
        /// Namespace of the classes the script templates make.
        /// </summary>
        private const string kScriptNamespace = "GedSite.Scripts";
        private const int kMaximumClassNameLength = 48;

        private static readonly Dictionary<string, Type> _typesBySource = new(StringComparer.Ordinal);
        private static readonly object _lock = new();
        private static int _assemblyCount;
        private static List<MetadataReference> _references;

        /// <summary>
        /// The contexts of the scripts running; a script given no context of its own uses the top.
        /// </summary>
        public static Stack<ScriptContext> Context { get; } = new();

        /// <summary>
        /// Gives the script the context, or the top of <see cref="Context"/> when none is given.
        /// </summary>
        public static void ApplyContext(object script, ScriptContext context = null)
        {
            if (script is ScriptBase scriptBase)
                scriptBase.ApplyContext(context ?? Context.Peek());
        }

        /// <summary>
        /// A script from inline code (statements or an expression, as the template takes it).
        /// </summary>
        public static IScriptText GetTextScript(string code, PrepareWithTemplate preparer, string name)
        {
            return Create<IScriptText>(code, preparer, name);
        }

        /// <summary>
        /// A script from a file (page sections, the place page).
        /// </summary>
        public static IScriptText GetTextFileScript(string path, PrepareWithTemplate preparer)
        {
            return Create<IScriptText>(File.ReadAllText(path), preparer, path);
        }

        public static IScriptMenu GetMenuScript(string path, PrepareWithTemplate preparer)
        {
            return Create<IScriptMenu>(File.ReadAllText(path), preparer, path);
        }

        public static IScriptLayout GetLayoutScript(string path, PrepareWithTemplate preparer)
        {
            return Create<IScriptLayout>(File.ReadAllText(path), preparer, path);
        }

        /// <summary>
        /// Wraps the code in the template, compiles it (once for the same source) and makes an
        /// instance of the class.
        /// </summary>
        private static T Create<T>(string code, PrepareWithTemplate preparer, string name)
        {
            string className = GetClassName(name);
            string source = preparer.Prepare(code, className);
            Type type = GetScriptType(source, $"{kScriptNamespace}.{className}", name);
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>
        /// A class name made from the script's name, for messages and stack traces.
        /// </summary>
        private static string GetClassName(string name)
        {
            var sb = new StringBuilder("Script_");
            name ??= string.Empty;
            name = name.Substring(name.LastIndexOfAny(['\\', '/']) + 1);
            foreach (char c in name)
            {
                if (c == '.')
                    break;
                if (sb.Length >= kMaximumClassNameLength)
                    break;
                if (c < 128 && char.IsLetterOrDigit(c))
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gives the type named <paramref name="typeName"/> compiled from <paramref name="source"/>;
        /// a source compiled before is not compiled again. Compiler errors throw, naming the script.
        /// </summary>
        private static Type GetScriptType(string source, string typeName, string scriptName)
        {
            lock (_lock)
            {
                if (_typesBySource.TryGetValue(source, out Type type))
                    return type;

                Assembly assembly = Compile(source, scriptName);
                type = assembly.GetType(typeName)
                    ?? throw new InvalidOperationException($"Script '{scriptName}' does not define class '{typeName}'");
                _typesBySource.Add(source, type);
                return type;
            }
        }

        private static Assembly Compile(string source, string scriptName)
        {
            SyntaxTree tree = CSharpSyntaxTree.ParseText(source, new CSharpParseOptions(LanguageVersion.Latest), path: scriptName, encoding: Encoding.UTF8);
            var compilation = CSharpCompilation.Create(
                $"GedSiteScript{++_assemblyCount}",
                [tree],
                GetReferences(),
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, nullableContextOptions: NullableContextOptions.Disable));

            using var stream = new MemoryStream();
            var result = compilation.Emit(stream);
            if (!result.Success)
            {
                var sb = new StringBuilder();
                sb.Append($"Errors compiling script '{scriptName}':");
                foreach (var diagnostic in result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error))
                    sb.AppendLine().Append(diagnostic.ToString());
                log.Error(sb.ToString());
                throw new InvalidOperationException(sb.ToString());
            }

            return Assembly.Load(stream.ToArray());
        }

        /// <summary>
        /// The loaded assemblies that have a file (the program's among them) and the framework's
        /// common ones, gathered at the first compile.
        /// </summary>
        private static List<MetadataReference> GetReferences()
        {
            if (_references is not null)
                return _references;

            var paths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || string.IsNullOrEmpty(assembly.Location))
                    continue;
                paths[assembly.GetName().Name] = assembly.Location;
            }

            string frameworkFolder = Path.GetDirectoryName(typeof(object).Assembly.Location);
            foreach (var file in kFrameworkAssemblies)
            {
                string path = Path.Combine(frameworkFolder, file);
                string name = Path.GetFileNameWithoutExtension(path);
                if (!paths.ContainsKey(name) && File.Exists(path))
                    paths[name] = path;
            }

            _references = paths.Values.Select(p => (MetadataReference)MetadataReference.CreateFromFile(p)).ToList();
            return _references;
        }
    }
}
