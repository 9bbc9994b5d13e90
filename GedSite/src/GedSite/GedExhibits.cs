using CalnoVia.Genealogy;
using CalnoVia.Html;
using GedSite.ExhibitHandlers;

namespace GedSite;

/// <summary>
/// Puts the exhibits of people, tags, families, citations and sources on pages through the
/// exhibit handlers, and remembers which source files were already copied to the output so each
/// file is copied once.
/// </summary>
internal sealed class GedExhibits
{
    private readonly OutputContext _oc;
    private readonly ExhibitHandlerDispatcher _dispatcher;
    private readonly Dictionary<string, string> _copiedFiles = new(StringComparer.OrdinalIgnoreCase);

    public GedExhibits(OutputContext outputContext)
    {
        _oc = outputContext;
        _dispatcher = new ExhibitHandlerDispatcher(outputContext);
    }

    public ExhibitHandler? GetHandler(ExhibitType exhibitType, ExhibitPage exhibitPage)
    {
        return _dispatcher.GetHandler(exhibitType, exhibitPage);
    }

    /// <summary>The exhibits of a tag, shown for the participant; links lead back to the participant.</summary>
    public void AddTagExhibits(HtmlBuilder html, Tag tag, Participant? participant, ExhibitPage exhibitPage)
    {
        Render(html, tag.Exhibits, exhibitPage, tag, ExhibitParent.Tag, participant?.Person);
    }

    /// <summary>The person's own exhibits that pass the primary-status filter.</summary>
    public void AddPersonExhibits(HtmlBuilder html, Person person, PrimaryStatusFilter primaryStatus)
    {
        var exhibits = person.Exhibits.Where(e => primaryStatus switch
        {
            PrimaryStatusFilter.Primary => e.IsPrimary == true,
            PrimaryStatusFilter.NonPrimary => e.IsPrimary != true,
            _ => true,
        }).ToList();
        Render(html, exhibits, ExhibitPage.Bio, person, ExhibitParent.Individual, person);
    }

    public void AddFamilyExhibits(HtmlBuilder html, Family family, Person subject)
    {
        Render(html, family.Exhibits, ExhibitPage.Embedded, family, ExhibitParent.Family, subject);
    }

    public void AddSourceExhibits(HtmlBuilder html, Source source)
    {
        Render(html, source.Exhibits, ExhibitPage.Source, source, ExhibitParent.Source, source);
    }

    public void AddCitationExhibits(HtmlBuilder html, Person person, CitationReference citation, ExhibitPage exhibitPage)
    {
        if (citation.Exhibits != null)
        {
            Render(html, citation.Exhibits, exhibitPage, person, ExhibitParent.SourceCitation, person);
        }
    }

    /// <summary>The citation's exhibits followed by those of its source.</summary>
    public void AddCitationAndSourceExhibits(HtmlBuilder html, Person person, CitationReference citation, ExhibitPage exhibitPage)
    {
        AddCitationExhibits(html, person, citation, exhibitPage);
        if (citation.SourceID >= 0 && Database.Sources.TryGetItem(citation.SourceID, out Source source))
        {
            Render(html, source.Exhibits, exhibitPage, source, ExhibitParent.Source, person);
        }
    }

    /// <summary>
    /// The person's primary image: the image marked primary, else the first image whose file
    /// exists; null when there is none.
    /// </summary>
    public ImageExhibit? GetPrimaryImage(Person person)
    {
        ImageExhibit? first = null;
        foreach (Exhibit exhibit in person.Exhibits)
        {
            if (exhibit is ImageExhibit image && image.FileExists())
            {
                if (image.IsPrimary == true)
                {
                    return image;
                }
                first ??= image;
            }
        }
        return first;
    }

    public bool IsFileCopied(string? filePath, out string siteFileName)
    {
        return _copiedFiles.TryGetValue(filePath ?? string.Empty, out siteFileName!);
    }

    public void FileCopied(string filePath, string? siteFileName)
    {
        _copiedFiles[filePath] = siteFileName ?? string.Empty;
    }

    private void Render(HtmlBuilder html, List<Exhibit> exhibits, ExhibitPage exhibitPage, IHasExhibits? parent,
        ExhibitParent parentType, IHasExhibits? parentForLinks)
    {
        bool isFirst = true;
        foreach (Exhibit exhibit in exhibits)
        {
            int length = html.Length;
            _dispatcher.Render(html, exhibit, exhibitPage, parent, parentType, parentForLinks, isFirst);
            if (html.Length > length)
            {
                isFirst = false;
            }
        }
    }
}
