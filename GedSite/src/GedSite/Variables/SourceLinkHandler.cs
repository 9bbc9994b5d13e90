/*
 * Turns a source-link variable into a fixed string once, in the constructor, and Emit later just
 * appends that string. The parameters are an optional "H:" prefix, then a numeric source id and an
 * optional title, separated by a colon. Once the id parses, it is recorded as a source reference.
 * The result is then the bare href, the title alone, or an anchor wrapping the title, depending on
 * the prefix and on whether sources are shown.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

internal sealed class SourceLinkHandler : IVariableHandler
{
    private readonly string _value;
    private bool _includePrefix;

    public SourceLinkHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _value = string.Empty;

        bool hyperLinkOnly = parameters.StartsWithIgnoreCase("H:");
        if (hyperLinkOnly)
        {
            // The "H:" prefix is matched ignoring case and dropped, so the id parses from the
            // remaining text.
            parameters = parameters[2..];
        }

        (string idString, string title, _) = parameters.SplitAt(':', '\\');
        if (idString.Length == 0)
        {
            // Returning early leaves _value empty, so Emit writes nothing and reports false.
            return;
        }

        if (!int.TryParse(idString, out int sourceId))
        {
            return;
        }

        string href = string.Empty;
        OutputContext outputContext = (context.AppContext as VariableContext).OutputContext;
        if (outputContext.SourceLink.ShowSources)
        {
            href = outputContext.SourceLink.GetHRef(sourceId);
        }
        // The reference is recorded even when sources are hidden or the title lookup below fails.
        outputContext.SourceReferences.AddReference(sourceId);

        if (hyperLinkOnly)
        {
            // With "H:", only the href is emitted, and it is empty when sources are hidden.
            _value = href;
            return;
        }

        if (string.IsNullOrEmpty(title))
        {
            // An unknown source id with no explicit title leaves _value empty.
            if (!Database.Sources.TryGetItem(sourceId, out Source? source))
            {
                return;
            }
            title = source.Parts["Title"];
        }

        // With sources hidden there is no href, so the title is emitted without a link; for
        // example, "12:My Book" yields just "My Book".
        if (string.IsNullOrEmpty(href))
        {
            _value = title;
            return;
        }
        var sh = new HtmlBuilder();
        sh.TagOpen("a", HtmlUtility.GetHRefAttribute(href));
        sh.Append(title);
        sh.TagClose();
        _value = sh.ToString();
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get => _includePrefix; set => _includePrefix = value; }

    public bool Emit(FormatterContext context, string parameters)
    {
        context.StringBuilder.Append(_value);
        // Returns true only when something non-empty was appended.
        return !string.IsNullOrEmpty(_value);
    }
}
