/*
 * Resolves every variable of a template as a named part. The one PartHandler it hands out for each
 * variable asks GetPart for the text. GetPart uses the group named before the first dot when that
 * group is set, and the "default" group otherwise. Parts are stored per group through SetParts.
 * Registering handlers and asking for switches throw NotSupportedException.
 */
using CalnoVia.Utility;

namespace CalnoVia.VariableFormatter;

/// <summary>
/// Resolves every variable as a part of the "default" group, or of the group named before a '.'
/// ("Repository.Name"); an empty part emits nothing, so its group drops.
/// </summary>
public class PartsOnlyDispatcher : IVariableDispatcher
{
    private const string kDefaultGroup = "default";

    /// <summary>
    /// Group names ignore case, so "repository" and "Repository" share one entry.
    /// </summary>
    private readonly Dictionary<string, INamedParts> _parts = new(StringComparer.OrdinalIgnoreCase);
    private readonly PartHandler _partHandler;
    private object _appContext;

    public PartsOnlyDispatcher()
    {
        _partHandler = new PartHandler(this);
    }

    public object AppContext => _appContext;

    public void SetAppContext(object obj)
    {
        _appContext = obj;
    }

    public int HandlerCount => 0;

    public ITextHandler TextHandler => null;

    public bool UsePartHandler
    {
        get => true;
        // The setter does nothing, so lookup as parts cannot be turned off.
        set { }
    }

    public void RegisterHandler(string code, Type handlerType)
    {
        throw new NotSupportedException($"{nameof(PartsOnlyDispatcher)} has no handlers");
    }

    public IVariableHandler GetItemHandler(FormatterContext context, string parameters)
    {
        return _partHandler;
    }

    public INamedParts GetParts(string group)
    {
        return _parts.TryGetValue(group, out var parts) ? parts : null;
    }

    public void SetParts(string group, INamedParts parts)
    {
        if (parts is null)
            _parts.Remove(group);
        else
            _parts[group] = parts;
    }

    public ISwitchHandler GetSwitchHandler(FormatterContext context, EmitSwitchStart emitter)
    {
        throw new NotSupportedException($"{nameof(PartsOnlyDispatcher)} has no switches");
    }

    /// <summary>
    /// Gives the named part of the dispatcher's parts.
    /// </summary>
    internal string GetPart(string name)
    {
        string group = kDefaultGroup;
        int dot = name.IndexOf('.');
        // dot > 0 skips a leading dot. "Repository.Name" with a Repository group set looks up
        // "Name" there, while "Foo.Bar" with no Foo group looks up "Foo.Bar" in "default".
        if (dot > 0 && _parts.ContainsKey(name.Substring(0, dot)))
        {
            group = name.Substring(0, dot);
            name = name.Substring(dot + 1);
        }

        // A group that is not set gives empty text.
        return GetParts(group)?[name] ?? string.Empty;
    }

    private sealed class PartHandler : IVariableHandler
    {
        private readonly PartsOnlyDispatcher _dispatcher;

        public PartHandler(PartsOnlyDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public IVariableHandler Handler => this;

        public bool IncludePrefix { get; set; }

        public bool Emit(FormatterContext context, string parameters)
        {
            string value = _dispatcher.GetPart(parameters);
            context.StringBuilder.Append(value);
            // Empty text returns false, which fails the enclosing group.
            return value.Length > 0;
        }
    }
}
