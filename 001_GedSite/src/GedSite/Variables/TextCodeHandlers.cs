using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// INCLUDE:path: the text of a file, the path taken relative to the input folder.
/// </summary>
internal sealed class IncludeFileHandler : IVariableHandler
{
    private readonly string _path;

    public IncludeFileHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _path = parameters;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        var oc = ((VariableContext)context.AppContext).OutputContext;
        string path = oc.GetInputFilePath(_path);
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return false;

        string text = File.ReadAllText(path);
        context.StringBuilder.Append(text);
        return text.Length > 0;
    }
}

/// <summary>
/// LCIT:source[:surety]:detail: a citation written as CIT writes it.
/// </summary>
internal sealed class LinkedCitationHandler(FormatterContext context, string parameters) : AliasHandler(context, parameters)
{
    public override string GetAlias(string code, string parameters) => $"CIT:{parameters}";
}

/// <summary>
/// PERSONID[:id]: the number of the person (the subject when none is given).
/// </summary>
internal sealed class PersonIdTextCodeHandler : IVariableHandler
{
    private readonly string _id;

    public PersonIdTextCodeHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _id = parameters;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        string id = _id;
        if (string.IsNullOrEmpty(id))
            id = ((VariableContext)context.AppContext).OutputContext.Subject?.ID.ToString() ?? string.Empty;
        context.StringBuilder.Append(id);
        return id.Length > 0;
    }
}

/// <summary>
/// PERSON-IMAGE: the primary (else the first) image of the person the row is about (the
/// subject), as an image tag.
/// </summary>
internal sealed class PersonImageVariableHandler : IVariableHandler
{
    public PersonImageVariableHandler(FormatterContext context, string parameters)
    {
        Handler = this;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        var oc = ((VariableContext)context.AppContext).OutputContext;
        var images = oc.Subject?.Exhibits.Where(e => e.ExhibitType == ExhibitType.Image).ToList() ?? [];
        Exhibit exhibit = images.FirstOrDefault(e => e.IsPrimary == true) ?? images.FirstOrDefault();
        if (exhibit is null)
            return false;

        var html = new HtmlBuilder { IsXHtml = oc.IsXHtml };
        html.TagOpenStart("img").AttributeSrc(exhibit.Url ?? exhibit.FilePath).Attribute("alt", exhibit.Title ?? string.Empty).TagOpenEnd();
        context.StringBuilder.Append(html.ToString());
        return true;
    }
}

/// <summary>
/// TRANSFORM:U|L:text: the text in upper (U) or lower (L) case.
/// </summary>
internal sealed class TransformHandler : IVariableHandler
{
    private readonly string _text;

    public TransformHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        var cp = new CodeAndParameters(parameters);
        _text = cp.Code.ToUpperInvariant() switch
        {
            "U" => cp.Parameters.ToUpper(),
            "L" => cp.Parameters.ToLower(),
            _ => cp.Parameters,
        };
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        context.StringBuilder.Append(_text);
        return _text.Length > 0;
    }
}

/// <summary>
/// VARIABLE:name: a value set for the site build (OutputContext.SetProperty).
/// </summary>
internal sealed class VariableTextCodeHandler : IVariableHandler
{
    private readonly string _name;

    public VariableTextCodeHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        _name = parameters;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        string value = ((VariableContext)context.AppContext).OutputContext.GetProperty(_name);
        context.StringBuilder.Append(value);
        return !string.IsNullOrEmpty(value);
    }
}
