/*
 * Builds once, from "name:text" parameters, the text to emit: a link to the named anchor, or just
 * the text when the anchor has no href. Emit appends that value and reports whether it is
 * non-empty.
 */
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables
{
    internal sealed class AnchorLinkHandler : IVariableHandler
    {
        private readonly string _value;

        public AnchorLinkHandler(FormatterContext context, string parameters)
        {
            Handler = this;
            _value = string.Empty;
            // The colon splits name from text, and a backslash-escaped colon stays inside a part.
            var (name, text, _) = parameters.SplitAt(':', '\\');

            // With no text there is nothing to show, so the value stays empty and Emit returns
            // false.
            if (text.Length == 0)
            {
                return;
            }

            var vc = context.AppContext as VariableContext;
            var href = vc.OutputContext.Anchors.GetHRef(name);

            if (string.IsNullOrEmpty(href))
            {
                // An unresolved anchor name still shows its text, just without a link.
                _value = text;
                return;
            }

            var hb = new HtmlBuilder();

            hb.TagOpen("a", HtmlUtility.GetHRefAttribute(href));
            hb.Append(text);
            hb.TagClose();
            hb.ConditionalAppend('\u0003');

            _value = hb.ToString();
        }
        public IVariableHandler Handler { get; }
        public bool IncludePrefix { get; set; }
        public bool Emit(FormatterContext context, string parameters)
        {
            context.StringBuilder.Append(_value);
            return !string.IsNullOrEmpty(_value);
        }
    }
}
