/*
 * Turns a tag's citations into superscript reference markers. Each citation is formatted with the
 * output context's source templates and registered in a CitationReferences list, which hands back
 * its reference number; the marker is an anchor whose text is that number. There are two anchor
 * schemes: i{personID}.{n} for a person's own list and c{setNumber}.{n} for a shared citation set.
 * The list that prints the citations must build its targets the same way for the links to resolve.
 * The opening, separator, closing and link-format strings are static, so changing one through its
 * setter affects every later call in the process.
 */
using CalnoVia.Genealogy;
using CalnoVia.Text;

namespace GedSite;

internal class PersonEntryCitation
{
	private const string kDecimalFormat = "d";

	/// <summary>
	/// Placeholder {0} receives the anchor target and {1} the reference number; for example
	/// GetLink(42, 3) yields &lt;a href="#i42.3"&gt;3&lt;/a&gt;.
	/// </summary>
	private static string _citationLinkFormat = "<a href=\"#{0}\">{1}</a>";

	public static string CitationLinkFormat
	{
		[System.Diagnostics.DebuggerStepThrough]
		get
		{
			return _citationLinkFormat;
		}
		set
		{
			_citationLinkFormat = value;
		}
	}

	private static string _referencesOpen = "<sup>";

	public static string ReferencesOpen
	{
		[System.Diagnostics.DebuggerStepThrough]
		get
		{
			return _referencesOpen;
		}
		set
		{
			_referencesOpen = value;
		}
	}

	private static string _referenceSeparator = ",";

	public static string ReferenceSeparator
	{
		[System.Diagnostics.DebuggerStepThrough]
		get
		{
			return _referenceSeparator;
		}
		set
		{
			_referenceSeparator = value;
		}
	}

	private static string _referencesClose = "</sup>";

	public static string ReferencesClose
	{
		[System.Diagnostics.DebuggerStepThrough]
		get
		{
			return _referencesClose;
		}
		set
		{
			_referencesClose = value;
		}
	}

	/// <summary>
	/// Registers each citation in the subject's own reference list and appends the marker group to
	/// sb. Nothing is appended when citations are hidden or the tag has none. If every citation
	/// formats to empty text, the open and close strings are still written with no links between
	/// them.
	/// </summary>
	public static void Add(OutputContext outputContext, PersonEntrySubject subject, Tag tag, System.Text.StringBuilder sb)
	{
		if (!outputContext.ShowCitations)
		{
			return;
		}
		int citationsCount = tag.Citations.Count;
		if (citationsCount == 0)
		{
			return;
		}
		// Sized for the worst case; only the first count slots are filled because citations whose
		// formatted text is empty return -1 and are skipped.
		int[] citationReferenceNumbers = new int[citationsCount];
		int index = 0;
		foreach (Citation citation in tag.Citations)
		{
			int referenceNumber = Add(outputContext, subject, citation);
			if (referenceNumber >= 0)
			{
				citationReferenceNumbers[index++] = referenceNumber;
			}
		}
		int count = index;
		sb.Append(ReferencesOpen);
		index = 0;
		while (index < count)
		{
			// The separator goes before every link but the first, so three references with the
			// defaults give <sup>, three links split by commas, then </sup>.
			if (index > 0)
			{
				sb.Append(ReferenceSeparator);
			}
			sb.Append(GetLink(subject.Person.ID, citationReferenceNumbers[index]));
			index++;
		}
		sb.Append(ReferencesClose);
	}
	
	/// <summary>
	/// Same as the subject overload, but references go into the context-wide list from
	/// OutputContext.CitationReferences and anchors take that list's set form, as its list writes them.
	/// </summary>
	public static void Add(OutputContext outputContext, Person subject, Tag tag, System.Text.StringBuilder sb)
	{
		if (!outputContext.ShowCitations)
		{
			return;
		}
		int citationsCount = tag.Citations.Count;
		if (citationsCount == 0)
		{
			return;
		}
		int[] citationReferenceNumbers = new int[citationsCount];
		int index = 0;
		foreach (Citation citation in tag.Citations)
		{
			int referenceNumber = Add(outputContext, citation);
			if (referenceNumber >= 0)
			{
				citationReferenceNumbers[index++] = referenceNumber;
			}
		}
		int count = index;
		sb.Append(ReferencesOpen);
		index = 0;
		while (index < count)
		{
			if (index > 0)
			{
				sb.Append(ReferenceSeparator);
			}
			sb.Append(GetLink(outputContext.CitationReferences, citationReferenceNumbers[index]));
			index++;
		}
		sb.Append(ReferencesClose);
	}
	
	/// <summary>
	/// Returns the marker group as a string instead of appending it; hidden citations give an empty
	/// string.
	/// </summary>
	public static string Add(OutputContext outputContext, PersonEntrySubject subject, Tag tag)
	{
		if (!outputContext.ShowCitations)
		{
			return string.Empty;
		}
		return AddWithWrapper(outputContext, subject, tag.Citations, ReferencesOpen, ReferencesClose);
	}

	/// <summary>
	/// The marker group is built in a pooled StringBuilder, which goes back to the pool in the
	/// finally block after ToString has copied its contents.
	/// </summary>
	private static string AddWithWrapper(OutputContext outputContext, PersonEntrySubject subject, Citations citations, string open, string close)
	{
		int citationsCount = citations.Count;
		if (citationsCount == 0)
		{
			return string.Empty;
		}
		
		int[] citationReferenceNumbers = new int[citationsCount];
		
		for (int i = 0; i < citationsCount; i++)
		{
			if (Add(outputContext, subject, citations[i]) >= 0)
			{
				citationReferenceNumbers[i] = Add(outputContext, subject, citations[i]);
			}
		}

		System.Text.StringBuilder sb = CalnoVia.Text.StringBuilderPool.Get();
		try
		{
			sb.Append(open);
			for (int i = 0; i < citationsCount; i++)
			{
				if (i > 0)
				{
					sb.Append(ReferenceSeparator);
				}
				sb.Append(GetLink(subject.Person.ID, citationReferenceNumbers[i]));
			}
			sb.Append(close);
			return sb.ToString();
		}
		finally
		{
			CalnoVia.Text.StringBuilderPool.Return(sb);
		}
	}

	/// <summary>
	/// Produces the same links and separators as the string overload, but with no opening or
	/// closing string around them.
	/// </summary>
	public static string AddPlain(OutputContext outputContext, PersonEntrySubject subject, Tag tag)
	{
		if (!outputContext.ShowCitations)
		{
			return string.Empty;
		}
		return AddWithWrapper(outputContext, subject, tag.Citations, string.Empty, string.Empty);
	}
	
	/// <summary>
	/// Builds a citation from a source ID and free text and registers it in the given list. It then
	/// appends the link inside the reference wrapper, with the control character \x02 before it and
	/// \x01 after it.
	/// </summary>
	public static void Add(OutputContext outputContext, CitationReferences citationReferences, int sourceID, string text, System.Text.StringBuilder sb)
	{
		Source source = null;
		// A negative sourceID leaves the source null, so the citation is built without a source.
		if (sourceID >= 0)
		{
			source = Database.Sources.GetItemOrNull(sourceID);
		}
		var citation = new Citation(source);
		// The same text is stored under both the CD and Page parts.
		citation.Parts["CD"] = text;
		citation.Parts["Page"] = text;
		string citationText = outputContext.SourceTemplates.FormatCitation(citationReferences, citation);
		int referenceNumber = citationReferences.AddReference(citation, citationText);
		sb.Append('\x02').Append(ReferencesOpen);
		// The anchor target is chosen in this order: the current subject's person ID, then
		// CitationContextId unless it is -1, then the set form from citationReferences.
		if (outputContext.Subject != null)
		{
			sb.Append(GetLink(outputContext.Subject.ID, referenceNumber));
		}
		else if (outputContext.CitationContextId != -1)
		{
			sb.Append(GetLink(outputContext.CitationContextId, referenceNumber));
		}
		else
		{
			sb.Append(GetLink(citationReferences, referenceNumber));
		}
		sb.Append(ReferencesClose).Append('\x01');
	}

	/// <summary>
	/// Uses the same registration and target choice as the StringBuilder overload but returns the
	/// bare link with no wrapper. Unlike the int-returning overloads, it registers the citation
	/// even when its formatted text is empty.
	/// </summary>
	public static string Add(OutputContext outputContext, CitationReferences citationReferences, Citation citation)
	{
		string citationText = outputContext.SourceTemplates.FormatCitation(citationReferences, citation);
		int referenceNumber = citationReferences.AddReference(citation, citationText);
		if (outputContext.Subject != null)
		{
			return GetLink(outputContext.Subject.ID, referenceNumber);
		}
		else if (outputContext.CitationContextId != -1)
		{
			return GetLink(outputContext.CitationContextId, referenceNumber);
		}
		else
		{
			return GetLink(citationReferences, referenceNumber);
		}
	}
	
	/// <summary>
	/// Returns -1 without registering anything when the formatted text is null or empty; the Tag
	/// overloads use that to drop such citations.
	/// </summary>
	public static int Add(OutputContext outputContext, PersonEntrySubject subject, Citation citation)
	{
		string citationText = outputContext.SourceTemplates.FormatCitation(subject.CitationReferences, citation);
		return citationText.IsNullOrEmpty() ? -1 : subject.CitationReferences.AddReference(citation, citationText);
	}

	public static int Add(OutputContext outputContext, Citation citation)
	{
		string citationText = outputContext.SourceTemplates.FormatCitation(outputContext.CitationReferences, citation);
		return citationText.IsNullOrEmpty() ? -1 : outputContext.CitationReferences.AddReference(citation, citationText);
	}
	
	public static int Add(OutputContext outputContext, PersonEntrySubject subject, string text)
	{
		// The text passes through SourceTemplates.PrepareText and is registered with no empty
		// check.
		text = SourceTemplates.PrepareText(outputContext, text);
		return subject.CitationReferences.AddReference(text);
	}

	public static string GetLink(int subjectID, int referenceNumber)
	{
		return string.Format(CitationLinkFormat, GetTarget(subjectID, referenceNumber), referenceNumber.ToString("d"));
	}
	
	/// <summary>
	/// Person targets have the form i{subjectID}.{referenceNumber}. PersonEntryCitationList builds
	/// its entry anchors with this same method, which keeps the links and the entries in step.
	/// </summary>
	public static string GetTarget(int subjectID, int referenceNumber)
	{
		return $"i{ subjectID }.{ referenceNumber }";
	}

	
	// Citation Sets Below
	
	public static string GetLink(CitationReferences references, int referenceNumber)
	{
		return string.Format(CitationLinkFormat, GetTarget(references, referenceNumber), referenceNumber.ToString("d"));
	}
	
	/// <summary>
	/// Set targets use c{SetNumber}.{referenceNumber}, so the same reference number in two sets
	/// gives two distinct anchors.
	/// </summary>
	public static string GetTarget(CitationReferences references, int referenceNumber)
	{
		return $"c{ references.SetNumber }.{ referenceNumber }";
	}	
}
