using CalnoVia.Html;
using CalnoVia.Genealogy;

namespace GedSite;

/// <summary>
/// One sentence for a tag, with the citation markers and the exhibits that go before or after it.
/// Exhibits go first when the site puts embedded exhibits before the text.
/// </summary>
public sealed class FormatDataTag : FormatData {
    public FormatDataTag(OutputContext outputContext, PersonEntrySubject subject, Tag tag, string sentence)
        : base(FormatDataRecordType.Tag) {
        Tag = tag;
        Sentence = sentence ?? string.Empty;
        Participant = tag.Participants.Get(subject.Person);
        Label = tag.TagType.Label;
        TagGroup = tag.TagType.Group.ToString();
        CssClass = "gs-tag-group-" + tag.TagType.Group.GetNameLower();

        var citations = new System.Text.StringBuilder();
        PersonEntryCitation.Add(outputContext, subject, tag, citations);
        CitationReferences = citations.ToString();

        var exhibits = new HtmlBuilder { IsXHtml = outputContext.IsXHtml };
        outputContext.ExhibitsHandler.AddTagExhibits(exhibits, tag, Participant, ExhibitPage.Embedded);
        if (outputContext.EmbeddedExhibitsFirst) {
            PrefixExhibits = exhibits.ToString();
            SuffixExhibits = string.Empty;
        }
        else {
            PrefixExhibits = string.Empty;
            SuffixExhibits = exhibits.ToString();
        }
    }

    public Tag Tag { get; }

    public Participant Participant { get; }

    public string Label { get; }

    public string TagGroup { get; }

    public string CssClass { get; }

    public string Sentence { get; }

    public string CitationReferences { get; }

    public string PrefixExhibits { get; }

    public string SuffixExhibits { get; }

    /// <summary>A continued sentence carries on the one before it.</summary>
    public bool IsContinued { get; set; }
}
