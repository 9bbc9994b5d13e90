/*
 * Looks up the anchor HTML for the parameters once, at construction, and Emit appends it each
 * time, reporting success only when it is non-empty.
 */
using CalnoVia.VariableFormatter;

namespace GedSite.Variables
{
    internal sealed class AnchorHandler : IVariableHandler
    {
        private readonly string _anchorHtml;

        public AnchorHandler(FormatterContext context, string parameters)
        {
            Handler = this;
            // Without a VariableContext the HTML stays null, so Emit appends nothing and returns
            // false.
            if (context.AppContext is VariableContext vc)
            {
                _anchorHtml = vc.OutputContext.Anchors.GetAnchorHtml(parameters);
            }
        }

        public IVariableHandler Handler { get; }
        public bool IncludePrefix { get; set; }
        public bool Emit(FormatterContext context, string parameters)
        {
            context.StringBuilder.Append(_anchorHtml);
            return !string.IsNullOrEmpty(_anchorHtml);
        }
    }
}
