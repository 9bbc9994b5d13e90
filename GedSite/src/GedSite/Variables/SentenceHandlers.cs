/*
 * Holds sentence-level variable handlers. Each is built from the text after its code, keeps that
 * parameter in a field, and writes into context.StringBuilder when Emit runs; the returned bool
 * reports to the group whether the variable succeeded. SeparatorHandler and SuppressHandler always
 * succeed, while the others succeed only when they have or write text. ExpressionHandler runs the
 * formatter again on a strings-catalog template and appends to the same builder.
 */
using System.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// +:separator: writes the separator when the output already has text. It never fails its group.
/// </summary>
internal sealed class SeparatorHandler : IVariableHandler
{
    private readonly string _separator;

    public SeparatorHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _separator = parameters;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        // StartIndex marks where this output began, so the separator is written only after text
        // already written past it: with StartIndex 10 and Length 10, nothing is appended.
        if (context.StringBuilder.Length > context.StartIndex)
            context.StringBuilder.Append(_separator);
        return true;
    }
}

/// <summary>
/// PROP:key: a string of the strings catalog ("strings-…" keys) or a value of the settings file.
/// </summary>
internal sealed class PropertyHandler : IVariableHandler
{
    private const string kStringsPrefix = "strings-";

    private readonly string _key;

    public PropertyHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _key = parameters;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        var pc = ((VariableContext)context.AppContext).PropertiesContext;
        // A key beginning with "strings-" in any case, e.g. "Strings-gender.m", goes to the
        // strings catalog; any other key is read from the settings file. An empty value is still
        // appended but counts as failure.
        string value = _key.StartsWith(kStringsPrefix, StringComparison.OrdinalIgnoreCase)
            ? pc.GetStringsValue(_key)
            : pc.File.GetValueString(_key);
        context.StringBuilder.Append(value);
        return !string.IsNullOrEmpty(value);
    }
}

/// <summary>
/// LIT:text: the text as it is, its escapes removed.
/// </summary>
internal sealed class LiteralHandler : IVariableHandler
{
    private readonly string _text;

    public LiteralHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _text = parameters;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        var sb = context.StringBuilder;
        for (int i = 0; i < _text.Length; i++)
        {
            // With escapes removed, a backslash is skipped and the next character is written as
            // is, so \: gives : and \\ gives one backslash; a lone trailing backslash has no next
            // character and is kept.
            if (context.RemoveEscapes && _text[i] == '\\' && i + 1 < _text.Length)
                i++;
            sb.Append(_text[i]);
        }
        // Success depends on the stored text, not on how many characters were written.
        return _text.Length > 0;
    }
}

/// <summary>
/// Suppress: the tag of the sentence is not to be shown.
/// </summary>
internal sealed class SuppressHandler : IVariableHandler
{
    public SuppressHandler(FormatterContext context, string parameters)
    {
        Handler = this;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        ((VariableContext)context.AppContext).TagSuppressed = true;
        return true;
    }
}

/// <summary>
/// EXPR:S:key: formats the template held by the strings catalog under key.
/// </summary>
internal sealed class ExpressionHandler : IVariableHandler
{
    private readonly string _key;

    public ExpressionHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        var cp = new CodeAndParameters(parameters);
        // "S:key" keeps only the key after S, while parameters without a leading S code are the
        // whole key, e.g. "S:foo" and "foo" both give "foo".
        _key = cp.Code.Equals("S", StringComparison.OrdinalIgnoreCase) ? cp.Parameters : parameters;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        var vc = (VariableContext)context.AppContext;
        string template = vc.PropertiesContext.GetStringsValue(_key);
        if (string.IsNullOrEmpty(template))
            return false;

        StringBuilder sb = context.StringBuilder;
        // The length is taken first so that success means the template added at least one
        // character, not merely that it exists.
        int length = sb.Length;
        context.Formatter.Format(context.VariableDispatcher, vc.OutputContext.Parser.ParseFormat(template), sb, context.RemoveEscapes);
        return sb.Length > length;
    }
}
