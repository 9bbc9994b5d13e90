/*
 * Routes each exhibit to one of seven handler instances, all created once and sharing one file
 * copier. Render first redirects an exhibit to a downloaded copy of its remote file when needed.
 * It then picks a handler from the exhibit's adjusted web type and the page's Embed flag. The
 * handler is prepared and, only if preparation succeeds, rendered. GetHandler holds the
 * type-to-handler table and returns null for types it does not handle.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite.ExhibitHandlers;

internal class ExhibitHandlerDispatcher
{
    private readonly AudioEmbed _audioEmbed;
    private readonly DocumentLink _documentLink;
    private readonly ImageEmbed _imageEmbed;
    private readonly ImageLink _imageLink;
    private readonly TextEmbed _textEmbed;
    private readonly TextLink _textLink;
    private readonly VideoEmbed _videoEmbed;
    private readonly string _mediaFolder;

    public ExhibitHandlerDispatcher(OutputContext outputContext)
    {
        // One copier serves every handler, so all copies go through the same instance.
        FileCopier fileCopier = new(outputContext.PropertiesContext);
        _audioEmbed = new(outputContext, fileCopier);
        _documentLink = new(outputContext, fileCopier);
        _imageEmbed = new(outputContext, fileCopier);
        _imageLink = new(outputContext, fileCopier);
        _textEmbed = new(outputContext, fileCopier);
        _textLink = new(outputContext, fileCopier);
        _videoEmbed = new(outputContext, fileCopier);
        _mediaFolder = outputContext.PropertiesContext.File.GetValueString("exhibits.media-folder");
    }

    public void Render(HtmlBuilder html, Exhibit exhibit, ExhibitPage exhibitPage, IHasExhibits? parent, ExhibitParent parentType, IHasExhibits? parentForLinks, bool isFirst)
    {
        // An Ancestry exhibit whose file Download Media put into the media folder as
        // <RemoteId>.<RemoteType> is shown from there.
        string downloaded = Path.Combine(_mediaFolder, Path.GetFileName(exhibit.GetAttribute("RemoteId") + "." + exhibit.GetAttribute("RemoteType")));
        // The redirect happens only when the exhibit has a remote ID, its own file is missing, and
        // the downloaded file exists. GetFileName strips any directory part from the composed
        // name, so the lookup stays inside the media folder.
        if (exhibit.GetAttribute("RemoteId").Length > 0 && !File.Exists(exhibit.FilePath) && File.Exists(downloaded))
        {
            exhibit.FilePath = downloaded;
            if (exhibit is ImageExhibit image)
                image.RawFilePath = downloaded;
        }
        // The handler is chosen from the adjusted web type, not the exhibit's raw type.
        ExhibitType exhibitType = Exhibit.GetAdjustedWebType(exhibit);
        var handler = GetHandler(exhibitType, exhibitPage);
        if (handler is not null)
        {
            // False means an external exhibit has no file path, so nothing is written for it.
            if (handler.PrepareToRender(exhibit, exhibitPage, parentType))
            {
                handler.Render(html, isFirst, parent, parentForLinks);
            }
        }
    }

    /// <summary>
    /// The Embed flag is tested bitwise, so it may be combined with other page flags. Documents
    /// always get a link. Audio and video that are not embedded fall back to the document link. Any
    /// other type gets null.
    /// </summary>
    public ExhibitHandler? GetHandler(ExhibitType exhibitType, ExhibitPage exhibitPage)
    {
        switch (exhibitType)
        {
        case ExhibitType.Image:
            return (exhibitPage & ExhibitPage.Embed) != 0 ? _imageEmbed : _imageLink;
        case ExhibitType.Text:
            return (exhibitPage & ExhibitPage.Embed) != 0 ? _textEmbed : _textLink;
        case ExhibitType.Document:
            return _documentLink;
        case ExhibitType.Audio:
            return (exhibitPage & ExhibitPage.Embed) != 0 ? _audioEmbed : _documentLink;
        case ExhibitType.Video:
            return (exhibitPage & ExhibitPage.Embed) != 0 ? _videoEmbed : _documentLink;
        default:
            return null;
        }
    }
}
