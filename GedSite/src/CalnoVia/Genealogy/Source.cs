using System.Text;
using System.Text.RegularExpressions;
using CalnoVia.Utility;

namespace CalnoVia.Genealogy;

/// <summary>
/// A repository (archive, library, web site) that holds sources.
/// </summary>
public sealed class Repository : IGenItem
{
	public Repository(int id)
	{
		ID = id;
	}

	public int ID { get; }

	/// <summary>
	/// Name, Address, Note, ... as the data file has them.
	/// </summary>
	public NamedParts Parts { get; set; } = new NamedParts();
}

/// <summary>
/// A source (a book, a register, a census) in named parts: Title, Author, Publication, Abbreviation, Text, Note, ...
/// </summary>
public sealed class Source : IHasExhibits, IGenItem
{
	public Source(int id)
	{
		ID = id;
	}

	public int ID { get; }

	public NamedParts Parts { get; set; } = new NamedParts();

	public Repository? Repository { get; set; }

	/// <summary>
	/// The source's own formatter (a template of the program that made the data), or null to use the one given.
	/// </summary>
	public IPartsFormat? Formatter { get; set; }

	/// <summary>
	/// The source type or template name the data file gives.
	/// </summary>
	public string SourceType { get; set; } = string.Empty;

	public List<Exhibit> Exhibits { get; } = new();

	public string Title => Parts["Title"] ?? string.Empty;

	/// <summary>
	/// Writes the source with its own formatter when it has one, else with the formatter given.
	/// </summary>
	public void FormatCustom(StringBuilder sb, IPartsFormat formatter, PartsFormatType type)
	{
		(Formatter ?? formatter).Format(sb, Parts, type);
	}

	public override string ToString() => Title;
}

/// <summary>
/// A reference from a tag to a source, with its own parts (Page, Date, Text, Quality, ...).
/// </summary>
public sealed class Citation : IHasExhibits
{
	public Citation(Source? source)
	{
		Source = source;
	}

	public Source? Source { get; set; }

	public NamedParts Parts { get; set; } = new NamedParts();

	/// <summary>
	/// The repository of the citation, else that of its source.
	/// </summary>
	public Repository? Repository
	{
		get => _repository ?? Source?.Repository;
		set => _repository = value;
	}
	private Repository? _repository;

	public List<Exhibit> Exhibits { get; } = new();

	/// <summary>
	/// Writes the citation with its source's own formatter when the source has one, else with the formatter given.
	/// </summary>
	public void FormatCustom(StringBuilder sb, IPartsFormat formatter, PartsFormatType type)
	{
		(Source?.Formatter ?? formatter).Format(sb, Parts, type);
	}
}

public sealed class Citations : List<Citation>
{
}

/// <summary>
/// A numbered entry of a page's list of citations.
/// </summary>
public sealed class CitationReference
{
	public CitationReference(int referenceNumber, int sourceID, string text)
	{
		ReferenceNumber = referenceNumber;
		SourceID = sourceID;
		Text = text;
	}

	/// <summary>
	/// The number shown, from 1.
	/// </summary>
	public int ReferenceNumber { get; }

	/// <summary>
	/// The source's ID, or -1 for a reference without a source.
	/// </summary>
	public int SourceID { get; }

	public string Text { get; }

	/// <summary>
	/// The citation's exhibits, or null when it has none.
	/// </summary>
	public List<Exhibit>? Exhibits { get; set; }

	/// <summary>
	/// Links to the record on line, made by the citation repositories; null when there are none.
	/// </summary>
	public List<string>? ExternalLinks { get; set; }
}

/// <summary>
/// An on-line record collection: a citation whose text (or id-field part) holds an ID matching the
/// pattern gets a link to href with the ID put in for {0}, unless it already links to one of the domains.
/// </summary>
public sealed partial class CitationRepository
{
	private readonly Regex? _pattern;

	public CitationRepository(string id, string domains, string href, string idField, string pattern)
	{
		ID = id;
		Domains = domains.Split([',', ' ', ';'], StringSplitOptions.RemoveEmptyEntries);
		HRef = href;
		IdField = idField;
		if (!string.IsNullOrEmpty(pattern))
		{
			try
			{
				_pattern = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
			}
			catch (ArgumentException)
			{
				_pattern = null;
			}
		}
	}

	public string ID { get; }
	public string[] Domains { get; }
	public string HRef { get; }
	public string IdField { get; }

	/// <summary>
	/// The link for the citation, or null when it has no ID of this collection.
	/// </summary>
	public string? GetLink(Citation? citation, string text)
	{
		if (_pattern == null || string.IsNullOrEmpty(HRef))
			return null;
		if (Domains.Any(d => text.IndexOf(d, StringComparison.OrdinalIgnoreCase) >= 0))
			return null;
		string value = !string.IsNullOrEmpty(IdField) && citation != null ? citation.Parts[IdField] ?? string.Empty : text;
		Match match = _pattern.Match(value);
		if (!match.Success)
			return null;
		string id = match.Groups.Count > 1 ? match.Groups[1].Value : match.Value;
		string href = HRef.Replace("{0}", Uri.EscapeDataString(id));
		return $"<a href=\"{href}\" target=\"_blank\">{ID}</a>";
	}
}

/// <summary>
/// The numbered citations of a page or person: the same source and text get the same number.
/// </summary>
public sealed class CitationReferences
{
	private static int setCounter;

	private readonly List<CitationRepository> _repositories;
	private readonly List<CitationReference> _references = new();

	public CitationReferences(List<CitationRepository>? repositories)
	{
		_repositories = repositories ?? new List<CitationRepository>();
		SetNumber = Interlocked.Increment(ref setCounter);
	}

	/// <summary>
	/// Tells the lists of a page apart in anchors ("c{set}.{n}").
	/// </summary>
	public int SetNumber { get; set; }

	public int Count => _references.Count;

	/// <summary>
	/// The number of the citation's text, adding it when it is new.
	/// </summary>
	public int AddReference(Citation citation, string text)
	{
		int sourceID = citation.Source?.ID ?? -1;
		CitationReference? existing = _references.FirstOrDefault(r => r.SourceID == sourceID && r.Text == text);
		if (existing != null)
			return existing.ReferenceNumber;
		CitationReference reference = new CitationReference(_references.Count + 1, sourceID, text);
		if (citation.Exhibits.Count > 0)
			reference.Exhibits = new List<Exhibit>(citation.Exhibits);
		foreach (CitationRepository repository in _repositories)
		{
			string? link = repository.GetLink(citation, text);
			if (link != null)
				(reference.ExternalLinks ??= new List<string>()).Add(link);
		}
		_references.Add(reference);
		return reference.ReferenceNumber;
	}

	/// <summary>
	/// The number of a text without a source, adding it when it is new.
	/// </summary>
	public int AddReference(string text)
	{
		CitationReference? existing = _references.FirstOrDefault(r => r.SourceID < 0 && r.Text == text);
		if (existing != null)
			return existing.ReferenceNumber;
		CitationReference reference = new CitationReference(_references.Count + 1, -1, text);
		_references.Add(reference);
		return reference.ReferenceNumber;
	}

	public bool ContainsReference(int sourceId, string text) => _references.Any(r => r.SourceID == sourceId && r.Text == text);

	public bool ContainsSource(int sourceId) => _references.Any(r => r.SourceID == sourceId);

	public void Clear() => _references.Clear();

	public List<CitationReference> GetReferences() => new(_references);
}
