/*
 * Base class for the exhibit renderers. The dispatcher keeps one instance of each handler and
 * reuses it, so PrepareToRender must run before each Render to overwrite the per-exhibit state.
 * For an external file, that preparation crops the image if needed. It then either reuses a file
 * already copied from the same source path or chooses a web-safe output name and copies the file.
 * Helpers turn text exhibits into formatted HTML, write icon links to a copied file or a URL,
 * resolve person links, and build the link back to an exhibit's parent.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Imaging;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using System.Reflection;

namespace GedSite.ExhibitHandlers;

internal abstract class ExhibitHandler
{
    protected const string kNoExternalFile = "Exhibit must reference an external file: {0}";
    protected const string kCreatingExhibitPageFormat = "Creating exhibit page {0}";
    protected const string kExhibitPageExistsFormat = "Exhibit page {0} already exists";
    /// <summary>
    /// Fallback output name: "un", the exhibit ID as five digits, and the original extension. For
    /// example, ID 42 with "photo.jpg" gives "un00042.jpg".
    /// </summary>
    protected const string kSubstituteFileNameFormat = "un{0}{1}";
    protected const string kErrorCopyingFileFormat = "Error {0} copying \"{1}\" to \"{2}\"";
    protected const string kCopiedExhibitFileFormat = "Copied exhibit file \"{0}\" to \"{1}\"";
    protected readonly OutputContext outputContext;
    protected readonly FileCopier fileCopier;
    protected readonly CalnoVia.VariableFormatter.ITextHandler textHandler;
    private string? _exhibitFolderPath;
    private string? _thumbFolderPath;
    protected string? linkedPagesFolderPath;
    /// <summary>
    /// Per-exhibit state, replaced by every PrepareToRender call. It is only meaningful between
    /// that call and the matching Render.
    /// </summary>
    private Exhibit? _exhibit;
    private ExhibitPage? _exhibitPage;
    private ExhibitParent? _parent;
    private string? _siteFileName;

    public ExhibitHandler(OutputContext outputContext, FileCopier fileCopier)
    {
        this.outputContext = outputContext;
        this.fileCopier = fileCopier;
        // Output folders are resolved once per handler, from the output-folder settings in the
        // properties context.
        ExhibitFolderPath = outputContext.PropertiesContext.Paths.OutputFolder(GedSitePaths.ExhibitFolderName);
        linkedPagesFolderPath = outputContext.PropertiesContext.Paths.OutputFolder(GedSitePaths.ExhibitPagesFolderName);
        ThumbFolderPath = outputContext.PropertiesContext.Paths.OutputFolder(GedSitePaths.ThumbFolderName);
        textHandler = outputContext.SentenceDispatcher.TextHandler;
    }

    public abstract void Render(HtmlBuilder html, bool isFirst, IHasExhibits? parent, IHasExhibits? parentForLinks);

    #region Implementation

    protected string? ExhibitFolderPath
    {
        get => _exhibitFolderPath;
        set => _exhibitFolderPath = value;
    }

    protected string? ThumbFolderPath
    {
        get => _thumbFolderPath;
        set => _thumbFolderPath = value;
    }

    public Exhibit? Exhibit
    {
        get => _exhibit;
        protected set => _exhibit = value;
    }

    public ExhibitPage? ExhibitPage
    {
        get => _exhibitPage;
        protected set => _exhibitPage = value;
    }

    public ExhibitParent? Parent
    {
        get => _parent;
        protected set => _parent = value;
    }

    public string? SiteFileName
    {
        get => _siteFileName;
        protected set => _siteFileName = value;
    }

    public bool PrepareToRender(Exhibit exhibit, ExhibitPage exhibitPage, ExhibitParent parent)
    {
        Exhibit = exhibit;
        ExhibitPage = exhibitPage;
        Parent = parent;
        // A non-external exhibit is always ready. An external one is ready unless it has no file
        // path, in which case the dispatcher skips Render.
        return !exhibit.IsExternal || ProcessExternalFile();
    }

    private bool ProcessExternalFile()
    {
        if (string.IsNullOrEmpty(Exhibit!.FilePath))
        {
            SiteFileName = string.Empty;
            return false;
        }
        // A text file is not copied or renamed; PrepareExhibitText later reads it straight from
        // its source path.
        if (Exhibit.ExhibitType == ExhibitType.Text)
        {
            return true;
        }
        // Cropping runs before the copied-file check so that the check and any copy use the
        // cropped file's path, not the raw one.
        if (Exhibit is ImageExhibit imageExhibit && imageExhibit.IsCropped)
        {
            CropImageExhibit(imageExhibit);
        }
        // Several exhibits can share one source file. The first is copied and later ones reuse its
        // output name, so the file is copied only once.
        if (outputContext.ExhibitsHandler.IsFileCopied(Exhibit.FilePath, out string previousFileName))
        {
            SiteFileName = previousFileName;
            Exhibit = GetExhibitForOutputFile(Exhibit, previousFileName);
        }
        else
        {
            SiteFileName = GetWebSafeFileName();
            CopyExternalFile();
        }
        return true;
    }

    private void CropImageExhibit(ImageExhibit imageExhibit)
    {
        string mediaFolder = outputContext.PropertiesContext.File.GetValueString("exhibits.media-folder");
        // With no media folder configured, the crop is skipped and the uncropped file is used.
        if (string.IsNullOrEmpty(mediaFolder))
        {
            return;
        }
        string croppedFilePath = Path.Combine(mediaFolder, imageExhibit.CroppedFileName);
        // An existing cropped file is reused as-is; the image is only cropped when that file is
        // missing.
        if (!File.Exists(croppedFilePath))
        {
            log.Info("Making cropped exhibit file " + croppedFilePath + " from " + imageExhibit.RawFilePath);
            CropImage.ToFile(imageExhibit.RawFilePath, imageExhibit.CropArea!, croppedFilePath);
        }
        // FilePath now points at the cropped file, and the dimensions become the cropped size, so
        // the copy and later markup see the cropped image.
        imageExhibit.FilePath = croppedFilePath;
        imageExhibit.UpdateDimensions(imageExhibit.CroppedWidth, imageExhibit.CroppedHeight);
    }

    protected virtual Exhibit GetExhibitForOutputFile(Exhibit exhibit, string outputFile)
    {
        return exhibit;
    }

    /// <summary>
    /// Hook for subclasses. The base version copies the source file into the exhibit folder under
    /// the chosen name and returns the same exhibit.
    /// </summary>
    protected virtual Exhibit? CopyExhibitFile(Exhibit exhibit, string outputFileName)
    {
        fileCopier.Copy(exhibit.FilePath, GedSitePaths.ExhibitFolderName, outputFileName, false);
        return exhibit;
    }

    private void CopyExternalFile()
    {
        try
        {
            Exhibit = CopyExhibitFile(Exhibit!, SiteFileName!);
        }
        catch (Exception ex)
        {
            string copyToFilePath = Path.Combine(ExhibitFolderPath!, SiteFileName!);
            log.Error(kErrorCopyingFileFormat, ex.Message, Exhibit!.FilePath!, copyToFilePath);
        }
        // The path is recorded even after a failed, logged copy, so later exhibits with the same
        // source reuse the name without trying the copy again.
        outputContext.ExhibitsHandler.FileCopied(Exhibit!.FilePath!, SiteFileName);
    }

    private string GetWebSafeFileName()
    {
        string fileName = Path.GetFileName(Exhibit!.FilePath)!;
        string safeFileName = WebSafeFileName.SafeName(fileName);
        // If a file with the safe name already exists in the output exhibit folder, the ID-based
        // substitute name is used instead.
        if (File.Exists(Path.Combine(ExhibitFolderPath!, safeFileName)))
        {
            safeFileName = string.Format(kSubstituteFileNameFormat, Exhibit.ID.ToString("d5"), Path.GetExtension(fileName));
        }
        return safeFileName;
    }

    protected string? PrepareExhibitText(string? text)
    {
        if (Exhibit!.ExhibitType == ExhibitType.Text && Exhibit.IsExternal)
        {
            // For an external text exhibit, the text argument is ignored and replaced by the
            // decoded contents of the file.
            text = TextDecoder.DetectAndDecode(Exhibit.FilePath!)!;
        }
        // Null or empty text is returned unchanged. Otherwise it is converted to HTML with the
        // context's break tag, then passed through the text formatter.
        if (!string.IsNullOrEmpty(text))
        {
            text = HtmlBuilder.TextToHtml(text, outputContext.BreakTag);
            text = textHandler.Format(outputContext.SentenceDispatcher, text);
        }
        return text;
    }

    protected string LinkToDocument(HtmlBuilder html)
    {
        string href = GedSitePaths.ExhibitFolderHRef + SiteFileName!;
        html.TagOpen("a", HtmlUtility.GetAttribute("href", href));
        // The icon is chosen from the output file name, so it follows the file's extension.
        html.Tag("img", string.Empty,
            HtmlUtility.GetAttribute("alt", string.Empty),
            HtmlUtility.GetAttribute("src", GedSitePaths.StylesFolderHRef + GedIcon.GetIconFilename(SiteFileName!)),
            HtmlUtility.GetTitleAttribute(Exhibit!.Title));
        html.TagClose();
        return href;
    }

    protected string LinkToUrl(HtmlBuilder html)
    {
        html.TagOpen("a", HtmlUtility.GetAttribute("href", Exhibit!.Url));
        // A URL link always uses the icon for ".url", whatever the target is.
        html.Tag("img", string.Empty, HtmlUtility.GetAttribute("alt", string.Empty), HtmlUtility.GetAttribute("src", GedSitePaths.StylesFolderHRef + GedIcon.GetIconFilename(".url")),
            HtmlUtility.GetTitleAttribute(Exhibit.Title));
        html.TagClose();
        return Exhibit.Url!;
    }

    protected string? LinkResolver(string href)
    {
        try
        {
            // For "p#123", the link type is "p" and the ID string is "123", which becomes that
            // person's full link. Any other form is returned unchanged.
            var (linkType, idString, _) = href.SplitAt('#');
            if (linkType.EqualsIgnoreCase("p") && idString.IsAllDigits())
            {
                // A digit string too long for an int makes Parse throw. The catch logs it, and the
                // original href is returned.
                int id = int.Parse(idString);
                href = outputContext.PersonLink.GetFullHRef(id);
            }
        }
        catch
        {
            log.Error("Error resolving link for {0}", href);
        }
        return href;
    }

    protected string GetParentHRef(IHasExhibits? parent)
    {
        // People get a full link; sources and places get their plain link. Any other parent,
        // including null, gets an empty string.
        if (parent is Person person)
        {
            return outputContext.PersonLink.GetFullHRef(person.ID);
        }
        if (parent is Source source)
        {
            return outputContext.SourceLink.GetHRef(source.ID);
        }
        if (parent is Place place)
        {
            return PlaceLink.GetHRef(place.ID);
        }
        return string.Empty;
    }

    protected static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

    #endregion
}
