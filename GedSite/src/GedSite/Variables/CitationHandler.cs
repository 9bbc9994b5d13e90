/*
 * Parses a citation reference at construction and, at Emit time, adds it to the output's citation
 * list when citations are shown. Parameters are "source:detail", or "TMG:source;detail;..." with
 * semicolons as separators. A numeric source gives a source number; otherwise the whole parameter
 * text becomes the detail with source -1.
 */
using CalnoVia.Genealogy;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables
{
    internal sealed class CitationHandler : IVariableHandler
    {
        private const int kNotFound = -1;

        /// <summary>
        /// Source number, or kNotFound when the source part is not purely numeric.
        /// </summary>
        private readonly int srcNumber;
        private readonly string srcDetail;

        public CitationHandler(FormatterContext context, string parameters)
        {
            Handler = this;

            var sep = ':';
            srcNumber = kNotFound;
            srcDetail = string.Empty;
            var tmg = parameters.StartsWithIgnoreCase("TMG:");

            if (tmg)
            {
                sep = ';';
                // The prefix is removed so the split and the fallback detail see only the text
                // after it.
                parameters = parameters.Substring("TMG:".Length);
            }

            var (src, detail, _) = parameters.SplitAt(sep, '\\');
            if (src.Length == 0)
            {
                return;
            }

            (srcNumber, _) = ParseSourceAndSurety(src);
            // For a non-numeric source such as "Smith:p.4", the number is -1 and the detail is the
            // whole "Smith:p.4" rather than just "p.4".
            detail = srcNumber == kNotFound ? parameters : detail;

            if (tmg)
            {
                // Hides the semicolon in "&amp;" from the split so an encoded ampersand is not
                // read as a separator, then restores it.
                detail = detail.Replace("&amp;", @"&amp\;");
                (srcDetail, _, _) = detail.SplitAt(sep, '\\');
                // In TMG form only the first semicolon field is kept as detail: "12;p. 5 &amp;
                // 6;x" gives source 12 and detail "p. 5 &amp; 6".
                srcDetail = srcDetail.Replace(@"&amp\;", "&amp;");
            }
            else
            {
                srcDetail = detail;
            }
        }
        public IVariableHandler Handler { get; }
        public bool IncludePrefix { get; set; }
        /// <summary>
        /// Returns false only when citations are hidden. When citations are shown but there is no
        /// reference list, it writes nothing and still returns true.
        /// </summary>
        public bool Emit(FormatterContext context, string parameters)
        {
            var vc = context.AppContext as VariableContext;
            var oc = vc.OutputContext;
            if (!oc.ShowCitations)
            {
                return false;
            }

            var cr = oc.CitationReferences;
            if (cr is not null)
            {
                PersonEntryCitation.Add(oc, cr, srcNumber, srcDetail, context.StringBuilder);
            }

            // mark citation processed
            return true;
        }

        /// <summary>
        /// Accepts only digits and colons, so "12:3" gives (12, 3), "12" gives (12, -1), and "12a"
        /// or ":3" give (-1, -1). Surety is parsed but the constructor discards it.
        /// </summary>
        private static (int sourceNumber, int surety) ParseSourceAndSurety(string text)
        {
            foreach (var c in text)
            {
                if (!(c >= '0' && c <= '9') && c != ':')
                {
                    return (kNotFound, kNotFound);
                }
            }

            var (sSource, sSurety, _) = text.SplitAt(':');
            if (sSource.Length == 0)
            {
                return (kNotFound, kNotFound);
            }

            var source = int.Parse(sSource);
            if (sSurety.Length == 0)
            {
                return (source, kNotFound);
            }

            var surety = int.Parse(sSurety);
            return (source, surety);
        }
    }
}
