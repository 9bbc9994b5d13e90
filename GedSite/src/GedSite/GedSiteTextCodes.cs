/*
 * Expands bracketed text codes in strings using the values of one output context. Replace returns
 * quickly for empty text or text with no '['. On first real use it builds the parser, a dispatcher
 * with tag-sentence and other handlers, and a formatter using the context's punctuation handler.
 * It then parses the text into emitters and formats them into a pooled StringBuilder. On any
 * failure it logs a warning naming Source and the current person when known, then returns the
 * original text with its newlines turned into breaks.
 */
using System.Reflection;
using GedSite.Variables;
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace GedSite
{
    /// <summary>
    /// Wrapper for parsing and replacing GedSite Text Codes (delimited with []'s)
    /// </summary>
    internal sealed class GedSiteTextCodes
    {
        readonly OutputContext _oc;
        GedSiteTextCodesParser _parser;
        IVariableDispatcher _dispatcher;
        Formatter _formatter;
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
        private static readonly char[] crlf = ['\r', '\n'];

        public GedSiteTextCodes(OutputContext outputContext)
        {
            _oc = outputContext;
            // Starts empty so SourceText can always call Prefix on it; callers may set it to name
            // where the text came from.
            Source = string.Empty;
        }

        public string Source { get; set; }

        /// <summary>
        /// Runs once, on the first Replace call that finds a '['. nameof(_oc) passes the literal
        /// string "_oc" to both registration calls.
        /// </summary>
        void Initialize()
        {
            _parser = new GedSiteTextCodesParser();

            var dispatcher = new VariableDispatcher(_oc);
            dispatcher.RegisterTagSentenceHandlers(nameof(_oc));
            dispatcher.RegisterOtherHandlers(nameof(_oc));
            _dispatcher = dispatcher;
            _formatter = new Formatter(_oc.Formatter.PunctuationHandler);
        }

        /// <summary>
        /// Replaces all bracketed keys in the text with the appropriate tag or string.
        /// </summary>
        public string Replace(string text, bool removeEscapes)
        {
            if (String.IsNullOrEmpty(text))
                return text;

            if (text.IndexOf('[') == -1)
                return text;

            if (_parser is null)
                Initialize();

            // ToString runs inside the try, before the finally block hands the builder back to the
            // pool.
            var sb = StringBuilderPool.Get();
            try
            {
                var emitters = _parser.ParseFormat(text);
                _formatter.Format(_dispatcher, emitters, sb, removeEscapes);

                return sb.ToString();
            }
            catch (UnbalancedException x)
            {
                // Unbalanced brackets get their own message; any other exception falls to the
                // general warning below.
                log.Warn("Unbalanced {0} characters in text{2}: '{1}'", x.Message, ValueForLog(text), SourceText(_dispatcher));
            }
            catch (Exception x)
            {
                log.Warn("Error '{0}' parsing text{2}: {1}", x.Message, ValueForLog(text), SourceText(_dispatcher));
            }
            finally
            {
                StringBuilderPool.Return(sb);
            }

            //  If an exception has occured, the conversion process should NOT halt completely.
            text = StringUtilities.ReplaceNewLinesWithBreak(text);
            return text;
        }

        /// <summary>
        /// Adds " for person #" plus the subject's ID, with group separators, when the dispatcher's
        /// context has a person as its subject.
        /// </summary>
        string SourceText(IVariableDispatcher dispatcher)
        {
            string source = Source.Prefix(" from ");

            if (dispatcher is not null
                && dispatcher.AppContext is VariableContext vc
                && vc.OutputContext.Subject is Person subject)
            {
                source += " for person #" + subject.ID.ToString("N0");
            }

            return source;
        }

        /// <summary>
        /// Keeps log lines short and on one line. Text of 128 characters or more is cut to its
        /// first 128 plus "...", and CR and LF become the two-character escapes "\r" and "\n".
        /// Example: a 200-character value logs as 131 characters.
        /// </summary>
        static string ValueForLog(string text)
        {
            if (text.Length < 128 && text.IndexOfAny(crlf) == -1)
                return text;

            if (text.Length >= 128)
                text = text[..128] + "...";
            if (text.IndexOfAny(crlf) != -1)
            {
                text = text.Replace("\r", @"\r");
                text = text.Replace("\n", @"\n");
            }

            return text;
        }
    }
}
