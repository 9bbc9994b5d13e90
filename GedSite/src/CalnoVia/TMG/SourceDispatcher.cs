using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace CalnoVia.TMG;

	/// <summary>
	/// Resolves the variables of TMG source templates: each [ELEMENT] is the value of that source
	/// element in the parts being formatted. Codes registered with <see cref="RegisterHandler"/> go
	/// to their handler; printer codes ([ITAL:], [:ITAL], …) and codes that are no element of the
	/// project are written back unchanged, the printer codes to be converted after formatting.
	/// </summary>
	public sealed class SourceDispatcher : IVariableDispatcher, IVariableHandler
	{
		private readonly Dictionary<string, Type> _handlers = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
		private readonly HashSet<string> _elements = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, INamedParts> _parts = new Dictionary<string, INamedParts>(StringComparer.OrdinalIgnoreCase);
		private object _appContext = new object();

		/// <summary>
		/// Gets or sets the text written for a source whose type gives no template.
		/// </summary>
		public string UnknownFormat { get; set; } = "Unknown Format";

		/// <summary>
		/// Gets or sets the element values that the template being formatted reads: the parts of
		/// the "default" group.
		/// </summary>
		public INamedParts? Parts
		{
			get => GetParts(kDefaultGroup);
			set => SetParts(kDefaultGroup, value!);
		}

		private const string kDefaultGroup = "default";

		public IVariableHandler Handler => this;

		public bool IncludePrefix { get; set; }

		public object AppContext => _appContext;

		public int HandlerCount => _handlers.Count;

		public ITextHandler TextHandler => null!;

		public bool UsePartHandler
		{
			get => true;
			set { }
		}

		public void SetAppContext(object obj)
		{
			_appContext = obj;
		}

		/// <summary>
		/// Registers a handler type for a code, replacing an earlier one. The type needs a
		/// constructor taking (FormatterContext context, string parameters).
		/// </summary>
		public void RegisterHandler(string code, Type handlerType)
		{
			_handlers[code] = handlerType;
		}

		/// <summary>
		/// Adds the name of a source element of the project, so that templates using it are not
		/// written as unknown when the element has no value.
		/// </summary>
		public void AddElement(string element)
		{
			_elements.Add(element);
		}

		public INamedParts GetParts(string group)
		{
			return _parts.TryGetValue(group, out INamedParts? parts) ? parts : null!;
		}

		public void SetParts(string group, INamedParts parts)
		{
			if (parts == null)
				_parts.Remove(group);
			else
				_parts[group] = parts;
		}

		public IVariableHandler GetItemHandler(FormatterContext context, string parameters)
		{
			var cp = new CodeAndParameters(parameters);
			if (_handlers.TryGetValue(cp.Code, out Type? type))
			{
				context.CurrentCode = cp.Code;
				return ((IVariableHandler)Activator.CreateInstance(type, context, cp.Parameters)).Handler;
			}
			return this;
		}

		/// <summary>
		/// Writes an element's value; returns false when it is empty, so that its group is dropped.
		/// </summary>
		public bool Emit(FormatterContext context, string parameters)
		{
			var sb = context.StringBuilder;
			string element = parameters.Trim();
			string value = Parts?[element] ?? string.Empty;
			if (value.Length > 0 && !IsPrinterCode(parameters))
			{
				sb.Append(value);
				return true;
			}
			if (_elements.Contains(element))
				return false;
			sb.Append('[').Append(parameters).Append(']');
			return true;
		}

		public ISwitchHandler GetSwitchHandler(FormatterContext context, EmitSwitchStart emitter)
		{
			throw new InvalidOperationException("TMG source templates have no switches");
		}

		/// <summary>
		/// A printer code starts or ends with a colon: [ITAL:], [:ITAL], [CR:].
		/// </summary>
		private static bool IsPrinterCode(string text)
		{
			return text.Length > 1 && (text[0] == ':' || text[text.Length - 1] == ':');
		}
	}
