/*
 * Builds the numbered citation list of a person entry from the references already registered on
 * the subject, and adds nothing when there are none. For each reference it assembles HTML in this
 * order: optional leading exhibits, the source number, the citation text, trailing exhibits and
 * external links. It then wraps the result in a FormatDataCitation whose anchor comes from
 * PersonEntryCitation.GetTarget, matching the superscript links. Settings read in Initialize
 * decide whether a heading appears and where exhibits are placed, and whether source exhibits are
 * merged in.
 */
using CalnoVia.Genealogy;
using CalnoVia.Text;

namespace GedSite;

internal sealed class PersonEntryCitationList : PersonEntry
{
	private FormatDataHeading _headingRecord;
	private bool _embedFirst;
	private bool _addSourceExhibits;
	
	private bool _showHeading;

	public bool ShowHeading
	{
		[System.Diagnostics.DebuggerStepThrough]
		get
		{
			return _showHeading;
		}
		private set
		{
			_showHeading = value;
		}
	}
	
	public override void Initialize(OutputContext outputContext, System.Xml.XmlElement valueElement, int id)
	{
		base.Initialize(outputContext, valueElement, id);

		string value = _pc.GetStringsValue("strings-person-entry.citation-section-heading");
		
		// The heading appears only when the heading string is non-empty and the item's show-title
		// option is on; otherwise _headingRecord stays null and no heading record is added.
		ShowHeading = !string.IsNullOrEmpty(value) && _pc.File.GetValueBoolean(valueElement, "pe-item-citation-list.show-title", false);

		if (ShowHeading)
		{
			_headingRecord = new FormatDataHeading(value, "gs-cite-heading");
		}
		
		// Exhibits go before the text only when this setting equals before-text, compared without
		// regard to case.
		_embedFirst = _pc.File.GetValueString("exhibits.embed-position-citation").EqualsIgnoreCase("before-text");
		_addSourceExhibits = _pc.File.GetValueBoolean("sources.add-source-exhibits-to-citation", false);
	}

	public override void AddFormatData(PersonEntrySubject subject)
	{
		if (subject.CitationReferences.Count == 0)
		{
			return;
		}
		
		// One builder serves every reference and is cleared at the start of each pass.
		CalnoVia.Html.HtmlBuilder html = new CalnoVia.Html.HtmlBuilder { IsXHtml = _oc.IsXHtml };
		
		if (_headingRecord != null)
		{
			subject.DataRecords.Add(_headingRecord);
		}
		
		System.Collections.Generic.List<CitationReference> citationRefs = subject.CitationReferences.GetReferences();
		System.Collections.Generic.List<FormatDataCitation> citations = new System.Collections.Generic.List<FormatDataCitation>(citationRefs.Count);

		for (int i = 0; i < citationRefs.Count; i++)
		{
			var citation = citationRefs[i];
			// References must be numbered 1, 2, 3 in list order, because the anchor below is built
			// from i + 1; any gap or reordering throws.
			if (citation.ReferenceNumber != i + 1)
			{
				throw new System.ArgumentException("Reference number mismatch");
			}
			
			html.Clear();
			
			if (_embedFirst)
			{
				AddExhibitsFirst(html, citation, subject.Person);
				// A break tag at the very start of the leading exhibit HTML is removed so the
				// entry does not open with a line break.
				if (html.StringBuilder.StartsWith(_oc.BreakTag))
				{
					html.StringBuilder.Remove(0, _oc.BreakTag.Length);
				}
			}
			
			if (citation.SourceID >= 0)
			{
				_oc.SourceLink.EmitSourceNumber(html, citation.SourceID);
			}
			
			html.Append(citation.Text);

			AddExhibitsLast(html, citation, subject.Person);
			
			if (citation.ExternalLinks != null)
			{
				foreach (var externalLink in citation.ExternalLinks)
				{
					html.Append(' ');
					html.Append(externalLink);
				}
			}
			
			citations.Add(new FormatDataCitation(citation.SourceID, html.ToString(), PersonEntryCitation.GetTarget(subject.Person.ID, i + 1)));
		}
		
		subject.DataRecords.Add(new FormatDataCitationList(citations, _embedFirst));
	}
	
	/// <summary>
	/// Before-position exhibits are rendered into a separate builder so their image class can be
	/// changed before they join the entry.
	/// </summary>
	private void AddExhibitsFirst(CalnoVia.Html.HtmlBuilder html, CitationReference citation, Person person)
	{
		if (_addSourceExhibits)
		{
			AddExhibitsFirstMerged(html, citation, person);
			return;
		}
		
		if (citation.Exhibits?.Count > 0)
		{
			var captionHtml = new CalnoVia.Html.HtmlBuilder { IsXHtml = html.IsXHtml };
			
			_oc.ExhibitsHandler.AddCitationExhibits(captionHtml, person, citation, ExhibitPage.BeforeYourCitationIsPending);
			
			if (captionHtml.StringBuilder.Length > 0)
			{
				// Every class attribute that starts with gs-img followed by a space also gets
				// gs-img-pre, marking images placed before the text.
				captionHtml.StringBuilder.Replace("\"gs-img ", "\"gs-img gs-img-pre ");
				html.Append(captionHtml.ToString());
			}
		}
	}

	private void AddExhibitsLast(CalnoVia.Html.HtmlBuilder html, CitationReference citation, Person person)
	{
		if (_addSourceExhibits)
		{
			AddExhibitsLastMerged(html, citation, person);
			return;
		}
		
		if (citation.Exhibits?.Count > 0)
		{
			_oc.ExhibitsHandler.AddCitationExhibits(html, person, citation, ExhibitPage.GoesAfterYourCitation);
			
			// When exhibits are not embedded first, the before-position exhibits are written here
			// after the after-position ones, so none are dropped.
			if (!_embedFirst)
			{
				_oc.ExhibitsHandler.AddCitationExhibits(html, person, citation, ExhibitPage.BeforeYourCitationIsPending);
			}
		}
	}

	private void AddExhibitsFirstMerged(CalnoVia.Html.HtmlBuilder html, CitationReference citation, Person person)
	{
		// A negative SourceID means there is no source; the merged path runs when either the
		// citation or its source has exhibits.
		var source = citation.SourceID >= 0 ? Database.Sources.GetItemOrNull(citation.SourceID) : null;
		if (citation.Exhibits?.Count > 0 || source?.Exhibits?.Count > 0)
		{
			var captionHtml = new CalnoVia.Html.HtmlBuilder { IsXHtml = html.IsXHtml };
			
			_oc.ExhibitsHandler.AddCitationAndSourceExhibits(captionHtml, person, citation, ExhibitPage.BeforeYourCitationIsPending);
			
			if (captionHtml.StringBuilder.Length > 0)
			{
				captionHtml.StringBuilder.Replace("\"gs-img ", "\"gs-img gs-img-pre ");
				html.Append(captionHtml.ToString());
			}
		}
	}

	private void AddExhibitsLastMerged(CalnoVia.Html.HtmlBuilder html, CitationReference citation, Person person)
	{
		var source = citation.SourceID >= 0 ? Database.Sources.GetItemOrNull(citation.SourceID) : null;
		if (citation.Exhibits?.Count > 0 || source?.Exhibits?.Count > 0)
		{
			_oc.ExhibitsHandler.AddCitationAndSourceExhibits(html, person, citation, ExhibitPage.GoesAfterYourCitation);
			
			if (!_embedFirst)
			{
				_oc.ExhibitsHandler.AddCitationAndSourceExhibits(html, person, citation, ExhibitPage.BeforeYourCitationIsPending);
			}
		}
	}
}
