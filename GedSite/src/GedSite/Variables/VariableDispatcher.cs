using System.Reflection;
using System.Runtime.ExceptionServices;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// Finds the handler of each variable of a sentence or text. A variable is a registered code
/// ("STOP", "PROP:key", "CIT:12"), a tag field ("T:D:NP"), or a person selector and a person field
/// ("S:N", "PO:N:NS", "R:Witness:1:N", "A&gt;NWRL"), or the birth or death fields of those selected
/// ("S:PB:D"). The code of the variable up to its field goes to FormatterContext.CurrentCode, and
/// the rest to the handler's constructor. An unknown variable is looked up as a part when
/// <see cref="UsePartHandler"/> is set, and is otherwise written back as it stands.
/// </summary>
internal sealed class VariableDispatcher : IVariableDispatcher
{
    private const string kTagCode = "T";
    private const string kDefaultPersonField = "N";
    private const string kDefaultTagField = "D";

    private readonly Dictionary<string, Type> _handlers = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, Type> _tagFieldHandlers = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, Type> _personFieldHandlers = new(StringComparer.OrdinalIgnoreCase);
    private readonly PartsOnlyDispatcher _parts = new();
    private readonly EchoHandler _echo = new();
    private object _appContext;

    public VariableDispatcher(OutputContext outputContext)
    {
        VariableContext = new VariableContext(outputContext);
        _appContext = VariableContext;
        TextHandler = new PassThroughTextHandler();
    }

    public VariableContext VariableContext { get; }

    public object AppContext => _appContext;

    public void SetAppContext(object obj)
    {
        _appContext = obj;
    }

    public int HandlerCount => _handlers.Count;

    public ITextHandler TextHandler { get; }

    public bool UsePartHandler { get; set; }

    /// <summary>
    /// Registers the handlers of tag sentences: punctuation and flow, properties and literals, the
    /// tag fields and the person fields. The label names the caller for the log.
    /// </summary>
    public void RegisterTagSentenceHandlers(string label)
    {
        RegisterHandler(Constants.kEndPunctuationKeyword, typeof(EndPunctuationHandler));
        RegisterHandler(Constants.kContinuationVariable, typeof(ContinuationHandler));
        RegisterHandler("Suppress", typeof(SuppressHandler));
        RegisterHandler("+", typeof(SeparatorHandler));
        RegisterHandler("PROP", typeof(PropertyHandler));
        RegisterHandler("LIT", typeof(LiteralHandler));
        RegisterHandler("EXPR", typeof(ExpressionHandler));
        RegisterHandler("BR", typeof(AliasHandlerProperty));
        RegisterHandler("PARA", typeof(AliasHandlerProperty));
        RegisterHandler("D", typeof(AliasHandlerTagVariable));
        RegisterHandler("L", typeof(AliasHandlerTagVariable));
        RegisterHandler("M", typeof(AliasHandlerTagVariable));
        RegisterHandler("TL", typeof(AliasHandlerTagVariable));
        RegisterHandler("TN", typeof(AliasHandlerTagVariable));
        RegisterHandler("N", typeof(AliasHandlerTagVariable));
        RegisterHandler("Y", typeof(AliasHandlerTagYear));

        _tagFieldHandlers["D"] = typeof(TagDateHandler);
        _tagFieldHandlers["L"] = typeof(TagPlaceHandler);
        _tagFieldHandlers["M"] = typeof(TagMemoHandler);
        _tagFieldHandlers["TL"] = typeof(TagLabelHandler);
        _tagFieldHandlers["TN"] = typeof(TagLabelHandler);
        _tagFieldHandlers["N"] = typeof(TagNameFieldHandler);
        _tagFieldHandlers["Y"] = typeof(AliasHandlerTagYear);

        _personFieldHandlers["N"] = typeof(PersonNameHandler);
        _personFieldHandlers["NRL"] = typeof(PersonNameAndRoleLabelHandler);
        _personFieldHandlers["NWRL"] = typeof(PersonNameAndRoleLabelHandler);
        _personFieldHandlers["PS"] = typeof(PronounHandler);
        _personFieldHandlers["PP"] = typeof(PronounHandler);
        _personFieldHandlers["PO"] = typeof(PronounHandler);
        _personFieldHandlers["GENDER"] = typeof(PersonGenderHandler);
        _personFieldHandlers["ID"] = typeof(PersonIdHandler);
        _personFieldHandlers["RL"] = typeof(PersonRoleHandler);
        _personFieldHandlers["ATTRIBUTE"] = typeof(PersonAttributeHandler);
        _personFieldHandlers["LSP"] = typeof(LifespanHandler);
        _personFieldHandlers["A"] = typeof(AgeHandler);
        _personFieldHandlers["PI"] = typeof(PersonImageHandler);
        _personFieldHandlers["WRL"] = typeof(WitnessRoleHandler);
        _personFieldHandlers["RLORTL"] = typeof(RoleOrTagLabelHandler);
        _personFieldHandlers["LED"] = typeof(LastEditedHandler);
    }

    /// <summary>
    /// Registers the text codes of free text, as <see cref="GedSiteTextCodesDispatcher"/> lists them.
    /// </summary>
    public void RegisterOtherHandlers(string label)
    {
        foreach (var handler in new GedSiteTextCodesDispatcher(VariableContext).Handlers)
            RegisterHandler(handler.Key, handler.Value);
    }

    public void RegisterHandler(string code, Type handlerType)
    {
        _handlers[code] = handlerType;
    }

    public void UnregisterHandler(string code)
    {
        _handlers.Remove(code);
    }

    /// <summary>
    /// A string of the strings catalog.
    /// </summary>
    public string GetStringsValue(string key)
    {
        return VariableContext.PropertiesContext.GetStringsValue(key);
    }

    public IVariableHandler GetItemHandler(FormatterContext context, string parameters)
    {
        var segments = Split(parameters);
        string code = segments[0];

        if (_handlers.TryGetValue(code, out Type type))
            return Create(type, context, code, Join(segments, 1));

        if (code.EqualsIgnoreCase(kTagCode) && segments.Count > 1
            && _tagFieldHandlers.TryGetValue(segments[1], out type))
        {
            return Create(type, context, $"{kTagCode}:{segments[1]}", Join(segments, 2));
        }

        int arrow = code.IndexOf('>');
        if (arrow > 0 && PersonSelector.IsSelector(code.Substring(0, arrow))
            && _personFieldHandlers.TryGetValue(code.Substring(arrow + 1), out type))
        {
            return Create(type, context, code, Join(segments, 1));
        }

        int length = PersonSelector.Length(segments);
        if (length > 0)
        {
            string selector = Join(segments, 0, length);
            string field = length < segments.Count ? segments[length] : kDefaultPersonField;
            if (field == "PB" || field == "PD")
            {
                string tagField = length + 1 < segments.Count ? segments[length + 1] : kDefaultTagField;
                if (_tagFieldHandlers.TryGetValue(tagField, out type))
                    return Create(type, context, $"{selector}:{field}:{tagField}", Join(segments, length + 2));
            }
            else if (_personFieldHandlers.TryGetValue(field, out type))
            {
                return Create(type, context, $"{selector}:{field}", Join(segments, length + 1));
            }
        }

        if (UsePartHandler)
            return _parts.GetItemHandler(context, parameters);

        return _echo;
    }

    public INamedParts GetParts(string group)
    {
        return _parts.GetParts(group);
    }

    public void SetParts(string group, INamedParts parts)
    {
        _parts.SetParts(group, parts);
    }

    public ISwitchHandler GetSwitchHandler(FormatterContext context, EmitSwitchStart emitter)
    {
        throw new InvalidOperationException($"No switch handler for '{emitter.VariableText}'");
    }

    /// <summary>
    /// Records the code on the context and makes the handler through its (context, parameters)
    /// constructor; the handler's own exceptions pass through as they were thrown.
    /// </summary>
    private static IVariableHandler Create(Type type, FormatterContext context, string code, string parameters)
    {
        context.CurrentCode = code;
        try
        {
            return ((IVariableHandler)Activator.CreateInstance(type, context, parameters)).Handler;
        }
        catch (TargetInvocationException ex) when (ex.InnerException is not null)
        {
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }
    }

    /// <summary>
    /// The segments of the variable text, split at its unescaped ':' characters.
    /// </summary>
    private static List<string> Split(string text)
    {
        var segments = new List<string>();
        var cp = new CodeAndParameters(text);
        segments.Add(cp.Code);
        while (cp.Parameters.Length > 0)
        {
            cp.Reset(cp.Parameters);
            segments.Add(cp.Code);
        }
        return segments;
    }

    private static string Join(List<string> segments, int start) => Join(segments, start, segments.Count - start);

    private static string Join(List<string> segments, int start, int count)
    {
        if (start >= segments.Count || count <= 0)
            return string.Empty;
        return string.Join(":", segments.Skip(start).Take(count));
    }

    /// <summary>
    /// Writes an unknown variable back with its brackets.
    /// </summary>
    private sealed class EchoHandler : IVariableHandler
    {
        public IVariableHandler Handler => this;

        public bool IncludePrefix { get; set; }

        public bool Emit(FormatterContext context, string parameters)
        {
            context.StringBuilder.Append('[').Append(parameters).Append(']');
            return true;
        }
    }
}
