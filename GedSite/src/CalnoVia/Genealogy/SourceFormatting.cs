using System.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace CalnoVia.Genealogy;

/// <summary>
/// Whether a citation (a footnote) or a source (a source list entry) is being written.
/// </summary>
public enum SourceContext
{
	Citation,
	Source,
}

/// <summary>
/// What a source template is writing for, handed to its dispatcher as the app context: the
/// context, and whether the source's note and text are added (sources.add-source-note, sources.add-source-text).
/// </summary>
public sealed class SourceFormatterContext
{
	public SourceFormatterContext(SourceContext context, string addSourceNote, string addSourceText)
	{
		Context = context;
		AddSourceNote = addSourceNote ?? string.Empty;
		AddSourceText = addSourceText ?? string.Empty;
	}

	public SourceContext Context { get; }

	public string AddSourceNote { get; }

	public string AddSourceText { get; }
}

/// <summary>
/// A citation's parts with its source's behind them: a part the citation lacks is the source's
/// (then its repository's, under "Repository.").
/// </summary>
public sealed class CitationParts : INamedParts
{
	private readonly Citation _citation;

	public CitationParts(Citation citation)
	{
		_citation = citation;
	}

	public string this[string partName]
	{
		get
		{
			string value = _citation.Parts[partName];
			if (value.Length == 0 && _citation.Source != null)
				value = _citation.Source.Parts[partName];
			if (value.Length == 0 && _citation.Repository != null && partName.StartsWith("Repository.", StringComparison.OrdinalIgnoreCase))
				value = _citation.Repository.Parts[partName.Substring("Repository.".Length)];
			return value;
		}
	}
}

/// <summary>
/// Writes sources and citations with templates: the full template for a footnote (Source, Full,
/// Normal), the short one for a short footnote (ShortSource), the bibliography one for a source
/// list (FullSource); an empty template falls back to the full one. Parts come from the dispatcher's
/// "default" group, which the caller fills; when it is empty, the parts given are used.
/// </summary>
public sealed class FormatSourceWithTemplate : IPartsFormat
{
	private const string kDefaultGroup = "default";

	private readonly Parser _parser;
	private readonly ITextHandler? _textHandler;
	private readonly string _fullTemplate;
	private readonly string _shortTemplate;
	private readonly string _bibliographyTemplate;
	private readonly Dictionary<string, List<IEmitter>> _items = new();

	public FormatSourceWithTemplate(Parser parser, IVariableDispatcher dispatcher, ITextHandler? textHandler, string fullTemplate, string shortTemplate, string bibliographyTemplate, string name)
	{
		_parser = parser;
		Dispatcher = dispatcher;
		_textHandler = textHandler;
		_fullTemplate = fullTemplate ?? string.Empty;
		_shortTemplate = shortTemplate ?? string.Empty;
		_bibliographyTemplate = bibliographyTemplate ?? string.Empty;
		Name = name ?? string.Empty;
	}

	public string Name { get; }

	/// <summary>
	/// Resolves the templates' variables; holds the parts and the app context.
	/// </summary>
	public IVariableDispatcher Dispatcher { get; }

	public IPunctuationHandler? PunctuationHandler { get; set; }

	public string Format(INamedParts parts) => Format(new StringBuilder(), parts, PartsFormatType.Source).ToString();

	public string Format(INamedParts parts, PartsFormatType formatType) => Format(new StringBuilder(), parts, formatType).ToString();

	public StringBuilder Format(StringBuilder sb, INamedParts parts) => Format(sb, parts, PartsFormatType.Source);

	public StringBuilder Format(StringBuilder sb, INamedParts parts, PartsFormatType formatType)
	{
		string template = formatType switch
		{
			PartsFormatType.ShortSource => _shortTemplate,
			PartsFormatType.FullSource => _bibliographyTemplate,
			_ => _fullTemplate,
		};
		if (template.Length == 0)
			template = _fullTemplate;
		if (template.Length == 0)
			return sb;
		if (Dispatcher.GetParts(kDefaultGroup) == null && parts != null)
			Dispatcher.SetParts(kDefaultGroup, parts);

		if (!_items.TryGetValue(template, out List<IEmitter>? items))
		{
			items = _parser.ParseFormat(template);
			_items[template] = items;
		}
		int start = sb.Length;
		Formatter formatter = new Formatter(PunctuationHandler ?? PunctuationHandlerFactory.GetHandler("en"));
		formatter.Format(Dispatcher, items, sb);
		if (_textHandler != null && sb.Length > start)
		{
			string text = _textHandler.Format(Dispatcher, sb.ToString(start, sb.Length - start));
			sb.Length = start;
			sb.Append(text);
		}
		return sb;
	}

	public override string ToString() => Name;
}

/// <summary>
/// A source template of the program that made the data file: its name and its footnote, short
/// footnote and bibliography templates.
/// </summary>
public sealed class SourceTemplate
{
	public SourceTemplate(string name, string footnote, string shortFootnote, string bibliography)
	{
		Name = name;
		Footnote = footnote;
		ShortFootnote = shortFootnote;
		Bibliography = bibliography;
	}

	public string Name { get; }
	public string Footnote { get; }
	public string ShortFootnote { get; }
	public string Bibliography { get; }
}

/// <summary>
/// Gives sources the formatters of their program's source templates.
/// </summary>
public interface ISourceTemplateMaker
{
	/// <summary>
	/// The program, as <see cref="Database.SourceApplication"/> names it.
	/// </summary>
	string Application { get; }

	/// <summary>
	/// Gives each source whose type is one of the data file's templates (<see cref="Database.SourceTemplates"/>)
	/// a formatter made from it; returns how many got one.
	/// </summary>
	int MakeFormatters(IEnumerable<Source> sources);
}

/// <summary>
/// Makes template formatters with a program's template parser; a part that reads as a date is
/// written in the site's date format.
/// </summary>
public abstract class SourceTemplateMakerBase : ISourceTemplateMaker
{
	private readonly Parser _parser;
	private readonly DateFormatterContext _dateFormatterContext;

	protected SourceTemplateMakerBase(Parser parser, DateFormatterContext dateFormatterContext)
	{
		_parser = parser;
		_dateFormatterContext = dateFormatterContext;
	}

	public abstract string Application { get; }

	public int MakeFormatters(IEnumerable<Source> sources)
	{
		int count = 0;
		foreach (Source source in sources)
		{
			if (source.SourceType.Length == 0 || !Database.SourceTemplates.TryGetValue(source.SourceType, out SourceTemplate? template))
				continue;
			PartsOnlyDispatcher dispatcher = new();
			dispatcher.SetParts("default", new DatedParts(source.Parts, _dateFormatterContext));
			if (source.Repository != null)
				dispatcher.SetParts("Repository", source.Repository.Parts);
			source.Formatter = new FormatSourceWithTemplate(_parser, dispatcher, null, template.Footnote, template.ShortFootnote, template.Bibliography, template.Name);
			count++;
		}
		return count;
	}

	/// <summary>
	/// Parts with GEDCOM dates written in the site's format.
	/// </summary>
	private sealed class DatedParts : INamedParts
	{
		private readonly INamedParts _parts;
		private readonly DateFormatterContext _dateFormatterContext;

		public DatedParts(INamedParts parts, DateFormatterContext dateFormatterContext)
		{
			_parts = parts;
			_dateFormatterContext = dateFormatterContext;
		}

		public string this[string partName]
		{
			get
			{
				string value = _parts[partName] ?? string.Empty;
				if (value.Length == 0 || !partName.EndsWith("Date", StringComparison.OrdinalIgnoreCase))
					return value;
				GenDateRange date = GenDateRange.Parse(value);
				return date.IsRegular ? _dateFormatterContext.Format(date) : value;
			}
		}
	}
}
