/*
 * Most handlers here compute or store their result in the constructor from the variable's
 * parameters, and Emit appends it to the context's StringBuilder, returning whether anything was
 * written. Emit casts the formatter's AppContext to VariableContext to reach the output context,
 * so that must be the app context when these handlers run. LinkedCitationHandler writes nothing
 * itself and only rewrites its variable as a CIT variable.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using GedSite.ExhibitHandlers;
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
        // GetInputFilePath resolves the stored path against the input folder. An empty result or a
        // missing file writes nothing and returns false.
        string path = oc.GetInputFilePath(_path);
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return false;

        string text = File.ReadAllText(path);
        context.StringBuilder.Append(text);
        // The whole file is appended, but an empty file still counts as nothing written.
        return text.Length > 0;
    }
}

/// <summary>
/// LCIT:source[:surety]:detail: a citation written as CIT writes it.
/// </summary>
internal sealed class LinkedCitationHandler : AliasHandler
{
    public LinkedCitationHandler(FormatterContext context, string parameters)
        : base(context, parameters)
    {
    }

    /// <summary>
    /// With parameters "12:3" the alias is "CIT:12:3", so the citation comes out exactly as a CIT
    /// variable would write it.
    /// </summary>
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
        // With no id given, the subject's ID is used. When there is no subject the id is empty,
        // nothing visible is appended and Emit returns false.
        if (string.IsNullOrEmpty(id))
            id = ((VariableContext)context.AppContext).OutputContext.Subject?.ID.ToString() ?? string.Empty;
        context.StringBuilder.Append(id);
        return id.Length > 0;
    }
}

/// <summary>
/// PERSON-IMAGE[:width:height]: the primary image of the person the row is about (the subject), as
/// a thumbnail linked to the person's page; 100 by 125 pixels unless given.
/// </summary>
internal sealed class PersonImageVariableHandler : IVariableHandler
{
    private const int kDefaultWidth = 100;
    private const int kDefaultHeight = 125;

    private readonly int _width = kDefaultWidth;
    private readonly int _height = kDefaultHeight;

    public PersonImageVariableHandler(FormatterContext context, string parameters)
    {
        Handler = this;
        var cp = new CodeAndParameters(parameters);
        // The first parameter is the width. A missing or non-numeric value keeps the default, so
        // "PERSON-IMAGE:80" gives 80 by 125.
        if (int.TryParse(cp.Code, out int width))
            _width = width;
        // Reset moves on to the remaining parameters, so the next Code is the height segment.
        cp.Reset(cp.Parameters);
        if (int.TryParse(cp.Code, out int height))
            _height = height;
    }

    public IVariableHandler Handler { get; }

    public bool IncludePrefix { get; set; }

    public bool Emit(FormatterContext context, string parameters)
    {
        var oc = ((VariableContext)context.AppContext).OutputContext;
        Person person = oc.Subject;
        ImageExhibit image = person is null ? null : oc.ExhibitsHandler.GetPrimaryImage(person);
        // No subject, no primary image, or an image whose file is absent all write nothing.
        if (image is null || !image.FileExists())
            return false;

        var primaryImage = new PrimaryImage(oc) { Width = _width, Height = _height };
        context.StringBuilder.Append(primaryImage.GetImageHtml(person, image));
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
        // The case code is compared in upper case, so "u" and "l" work too. Any other code keeps
        // the text unchanged. ToUpper and ToLower follow the current culture.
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
        // The text is fixed at construction, so every call writes the same string, and an empty
        // text reports false.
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
        // The value is whatever was stored under this name with SetProperty. A null or empty value
        // appends nothing and returns false.
        string value = ((VariableContext)context.AppContext).OutputContext.GetProperty(_name);
        context.StringBuilder.Append(value);
        return !string.IsNullOrEmpty(value);
    }
}
