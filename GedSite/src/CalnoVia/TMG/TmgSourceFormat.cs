using System.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace CalnoVia.TMG;

	/// <summary>
	/// Formats a TMG source or citation with the source's templates: the full footnote, the short
	/// footnote and the bibliography, whose [ELEMENT] variables are read through the
	/// <see cref="SourceDispatcher"/> and whose printer codes are converted afterwards.
	/// </summary>
	internal sealed class TmgSourceFormat : IPartsFormat
	{
		private readonly SourceDispatcher _dispatcher;
		private readonly Formatter _formatter;
		private readonly Func<string, string> _convertText;
		private readonly Dictionary<PartsFormatType, string> _templates = new Dictionary<PartsFormatType, string>();
		private readonly Dictionary<PartsFormatType, List<IEmitter>> _items = new Dictionary<PartsFormatType, List<IEmitter>>();

		public TmgSourceFormat(string name, string full, string shortTemplate, string bibliography, SourceDispatcher dispatcher, IPunctuationHandler punctuationHandler, Func<string, string> convertText)
		{
			Name = name;
			_dispatcher = dispatcher;
			_formatter = new Formatter(punctuationHandler);
			_convertText = convertText;
			_templates[PartsFormatType.Source] = full;
			_templates[PartsFormatType.ShortSource] = shortTemplate.Length > 0 ? shortTemplate : full;
			_templates[PartsFormatType.FullSource] = bibliography.Length > 0 ? bibliography : full;
		}

		public string Name { get; }

		public string Format(INamedParts parts) => Format(parts, PartsFormatType.Source);

		public string Format(INamedParts parts, PartsFormatType formatType) => Format(new StringBuilder(), parts, formatType).ToString();

		public StringBuilder Format(StringBuilder sb, INamedParts parts) => Format(sb, parts, PartsFormatType.Source);

		/// <summary>
		/// Appends the source formatted with the template of <paramref name="formatType"/>: the short
		/// footnote for ShortSource, the bibliography for FullSource, else the full footnote.
		/// </summary>
		public StringBuilder Format(StringBuilder sb, INamedParts parts, PartsFormatType formatType)
		{
			if (!_templates.ContainsKey(formatType))
				formatType = PartsFormatType.Source;
			if (_templates[formatType].Length == 0)
				return sb.Append(_dispatcher.UnknownFormat);
			if (!_items.TryGetValue(formatType, out List<IEmitter>? items))
			{
				items = new Parser().ParseFormat(_templates[formatType]);
				_items[formatType] = items;
			}
			var output = new StringBuilder();
			lock (_dispatcher)
			{
				_dispatcher.Parts = parts;
				_formatter.Format(_dispatcher, items, output);
				_dispatcher.Parts = null;
			}
			return sb.Append(_convertText(output.ToString()));
		}
	}
