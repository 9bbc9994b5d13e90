/*
 * Renders an image exhibit inline as a captioned div that points either at the copied full-size
 * file or at a thumbnail made to fit configured bounds. Render picks options by parent kind
 * (person or family versus everything else) and alignment by page kind. It then decides whether to
 * resize, emits markup through one of two builders, and registers the exhibit with the output
 * context. The field holding the current image exhibit is set at the start of each render and read
 * by the markup helpers, so those helpers depend on a render having run first. GetImageExhibitInfo
 * serves callers that only need a sized thumbnail link.
 */
using System.Text;
using System.Text.RegularExpressions;

using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Imaging;
using CalnoVia.Properties;
using CalnoVia.Utility;

using static CalnoVia.Html.HtmlUtility;

namespace GedSite.ExhibitHandlers;

class ImageEmbed : ImageHandler {
	/// <summary>
	/// Matches an opening p, div, span, li or td tag; text containing one is treated as already
	/// formatted HTML and keeps its newlines.
	/// </summary>
	private readonly Regex _hasHtmlRe;
	private readonly ImageRenderOptions _otherImageOptions;
	private readonly ImageRenderOptions _personImageOptions;
	/// <summary>
	/// Read once here; only the public Render consults it, while the internal overload always
	/// checks the size.
	/// </summary>
	private readonly bool _resizeImages;
	private ImageExhibit? imageExhibit;

	public ImageEmbed(OutputContext outputContext, FileCopier fileCopier)
		: base(outputContext, fileCopier) {
		_hasHtmlRe = new(@"<(p|div|span|li|td)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		_otherImageOptions = GetImageOptions(outputContext.File, "exhibits.image-alignment");
		_personImageOptions = GetImageOptions(outputContext.File, "exhibits.person-image-alignment");
		_resizeImages = outputContext.File.GetValueBoolean("exhibits.resize-embedded-images", false);
	}

	/// <summary>
	/// Alignment comes from the given key, while width, height and the note flag come from shared
	/// exhibit settings, so the two option sets built in the constructor differ only in alignment.
	/// Href and CSS class are empty, and lightbox and caption are on.
	/// </summary>
	public static ImageRenderOptions GetImageOptions(PropertyFile file, string key) {
		var alignment = file.GetValueString(key);
		var width = file.GetValueInt("exhibits.image-width");
		var height = file.GetValueInt("exhibits.image-height");
		var result = new ImageRenderOptions(alignment, width, height, string.Empty, string.Empty, true, true) {
			Note = file.GetValueBoolean("exhibits.include-note", false),
		};
		return result;
	}

	public override void Render(HtmlBuilder html, bool isFirst, IHasExhibits parent, IHasExhibits parentForLinks) {
		if (!Exhibit.IsExternal) {
			log.Error(kNoExternalFile, Exhibit);
			return;
		}

		// Set before any helper runs; the helpers below read it with a null-forgiving operator.
		imageExhibit = Exhibit as ImageExhibit;
		var renderOptions = GetImageRenderOptions();
		var containerClass = GetContainerClass(isFirst, GetAlignmentByExhibitPage(ExhibitPage.GetValueOrDefault()), renderOptions.CssClass, Parent.GetValueOrDefault());
		if (_resizeImages) {
			// Resizes when either side exceeds the configured bound; for bounds 300 by 200, an
			// image 400 by 150 is resized because 400 exceeds 300, even though 150 fits.
			if (imageExhibit!.Width() > renderOptions.Width || imageExhibit!.Height() > renderOptions.Height) {
				AddHmtlEmbedImageResize(html, containerClass, renderOptions);
			} else {
				AddHtmlEmbedImageNoResize(html, containerClass, renderOptions);
			}
		} else {
			AddHtmlEmbedImageNoResize(html, containerClass, renderOptions);
		}

		outputContext.AddExhibit(this, GetParentHRef(parentForLinks), parent);
	}

	/// <summary>
	/// Used by callers that supply their own options: alignment comes from them rather than from
	/// the page kind, the element is never marked first, and the size check runs even when resizing
	/// is turned off in settings.
	/// </summary>
	internal void Render(HtmlBuilder html, ImageRenderOptions renderOptions, IHasExhibits parentForLinks) {
		var containerClass = GetContainerClass(false, renderOptions.Alignment, renderOptions.CssClass, Parent.GetValueOrDefault());

		imageExhibit = Exhibit as ImageExhibit;
		if (imageExhibit!.Width() > renderOptions.Width || imageExhibit!.Height() > renderOptions.Height) {
			AddHmtlEmbedImageResize(html, containerClass, renderOptions);
		} else {
			AddHtmlEmbedImageNoResize(html, containerClass, renderOptions);
		}

		outputContext.AddExhibit(this, GetParentHRef(parentForLinks), parentForLinks);
	}

	private void AddHtmlEmbedImageNoResize(HtmlBuilder html, string containerClass, ImageRenderOptions renderOptions) {
		var htmlImage = imageExhibit!.ToHtmlImage(outputContext.CaptionPreference);
		htmlImage.HRef = GedSitePaths.ExhibitFolderHRef + SiteFileName;
		htmlImage.FullSizeHRef = htmlImage.HRef;
		htmlImage.ImageMapLinkResolver = LinkResolver;
		htmlImage.Caption = PrepareExhibitText(htmlImage.Caption);
		htmlImage.Note = PrepareExhibitText(htmlImage.Note);

		// Scaled classes and junction pages let the image shrink to its container; otherwise the
		// div takes the image's natural width, so a width of 640 gives width:640px.
		var imageStyle = renderOptions.CssClass.Contains("scaled") || ExhibitPage.GetValueOrDefault().HasFlag(GedSite.ExhibitPage.Junction)
			? GetStyleAttribute("max-width:100%")
			: GetStyleAttribute("width:" + imageExhibit!.Width() + "px");
		html.TagOpen("div", containerClass, imageStyle);

		var imageOptions = GetImageOptions();
		imageOptions.LinkHRef = renderOptions.HRef;
		imageOptions.ShowLightbox = renderOptions.LightBox;
		htmlImage.AddButtons(html, imageOptions);
		htmlImage.AddImageTag(html, imageOptions);
		AddCaptionAndNote(html, renderOptions, htmlImage);
		html.TagClose();
	}

	private void AddHmtlEmbedImageResize(HtmlBuilder html, string containerClass, ImageRenderOptions renderOptions) {
		var targetInputImageSize = new ImageSize(renderOptions.Width, renderOptions.Height);
		// The thumbnail size is what ResizeShrinkOnly derives from the configured bounds and the
		// image's own size; the same size is later written into the image tag and the container
		// width so they agree.
		var targetOuputImageSize = targetInputImageSize.ResizeShrinkOnly(imageExhibit!.Width(), imageExhibit!.Height());

		var inputPath = Path.Combine(ExhibitFolderPath, SiteFileName);
		// The thumbnail is made from the copy in the exhibit folder, not from the exhibit's source
		// path. Its returned name forms the displayed href, while the full-size href still points
		// at the copied file.
		var thumbFileName = Thumbnail.Create(inputPath, ThumbFolderPath, targetOuputImageSize);
		log.Info("Created " + thumbFileName + " from " + SiteFileName);

		var htmlImage = imageExhibit!.ToHtmlImage(outputContext.CaptionPreference);
		htmlImage.Width = targetOuputImageSize.Width;
		htmlImage.Height = targetOuputImageSize.Height;
		htmlImage.HRef = GedSitePaths.ThumbFolderHRef + thumbFileName;
		htmlImage.FullSizeHRef = GedSitePaths.ExhibitFolderHRef + SiteFileName;
		htmlImage.ImageMapLinkResolver = LinkResolver;
		htmlImage.Caption = PrepareExhibitText(htmlImage.Caption);
		htmlImage.Note = PrepareExhibitText(htmlImage.Note);

		html.TagOpen("div", containerClass, GetAttribute("style", "width:" + htmlImage.Width + "px"));

		var imageOptions = GetImageOptions();
		imageOptions.LinkHRef = renderOptions.HRef;
		imageOptions.ShowLightbox = renderOptions.LightBox;
		htmlImage.AddButtons(html, imageOptions);
		htmlImage.AddImageTag(html, imageOptions);
		AddCaptionAndNote(html, renderOptions, htmlImage);
		html.TagClose();
	}

	private void AddCaptionAndNote(HtmlBuilder html, ImageRenderOptions renderOptions, HtmlImage htmlImage) {
		// Each block is written only when enabled in the options and its text is non-empty.
		if (renderOptions.Caption && !string.IsNullOrEmpty(htmlImage.Caption)) {
			html.TagOpenStart("div").AttributeClass("gs-img-text").TagOpenEnd();
			html.Append(ReplaceNewlineWithBr(htmlImage.Caption));
			html.TagClose();
		}

		if (renderOptions.Note && !string.IsNullOrEmpty(htmlImage.Note)) {
			html.TagOpenStart("div").AttributeClass("gs-img-note").TagOpenEnd();
			html.Append(ReplaceNewlineWithBr(htmlImage.Note));
			html.TagClose();
		}
	}

	/// <summary>
	/// Only Environment.NewLine sequences are replaced, so on a platform where that is "\r\n" a
	/// lone "\n" stays as it is.
	/// </summary>
	private string ReplaceNewlineWithBr(string s) {
		if (_hasHtmlRe.IsMatch(s)) return s;
		return s.Replace(Environment.NewLine, "<br/>");
	}

	/// <summary>
	/// For isFirst true, alignment left and user class "gs-img-scaled big", the result holds
	/// gs-img, gs-img-left, gs-img-exh-first, gs-img-exh, gs-img-exh- followed by the lowered
	/// parent name, and big. The scaled marker is stripped because it only steers the style choice
	/// in the no-resize path.
	/// </summary>
	public static string GetContainerClass(bool isFirst, string alignment, string userCssClass, ExhibitParent parent) {
		var sb = new StringBuilder();
		sb.Append("gs-img gs-img-").Append(alignment);
		if (isFirst) sb.Append(" gs-img-exh-first");
		sb.Append(" gs-img-exh gs-img-exh-").Append(parent.GetNameLower());
		userCssClass = userCssClass.Replace("gs-img-scaled", "").Trim();
		if (!string.IsNullOrEmpty(userCssClass)) sb.Append(' ').Append(userCssClass);
		return sb.ToString().GetClassAttribute();
	}

	private ImageRenderOptions GetImageRenderOptions() {
		if (Parent == ExhibitParent.Family || Parent == ExhibitParent.Individual) return _personImageOptions;
		return _otherImageOptions;
	}

	/// <summary>
	/// Only an exact match with a case gets its fixed alignment; any other value falls back to the
	/// non-person alignment. Journal, Source and Tag map to left, center and right, the inverse of
	/// ImageRenderOptions.GetExhibitPageFromAlignment.
	/// </summary>
	private string GetAlignmentByExhibitPage(ExhibitPage exhibitPage) {
		switch (exhibitPage) {
			case GedSite.ExhibitPage.Bio:
			case GedSite.ExhibitPage.Timeline:
				return GetImageRenderOptions().Alignment;
			case GedSite.ExhibitPage.Journal:
				return "left";
			case GedSite.ExhibitPage.Source:
				return "center";
			case GedSite.ExhibitPage.Tag:
				return "right";
		}

		return _otherImageOptions.Alignment;
	}

	private ImageOptions GetImageOptions() {
		var result = new ImageOptions {
			AllowScaling = true,
			ClassPrefix = "gs",
			SuppressImageDimensions = ExhibitPage.GetValueOrDefault().HasFlag(GedSite.ExhibitPage.Junction),
		};
		return result;
	}

	/// <summary>
	/// Prepares the exhibit as a biography image of an individual; when that preparation returns
	/// false, no thumbnail is made and an empty href with zero width and height comes back.
	/// </summary>
	public (string ThumbHRef, int Width, int Height) GetImageExhibitInfo(ImageExhibit imageExhibit, int width, int height) {
		if (PrepareToRender(imageExhibit, GedSite.ExhibitPage.Bio, ExhibitParent.Individual)) {
			var targetImageSize = new ImageSize(width, height);
			var thumbnailImageSize = targetImageSize.ResizeShrinkOnly(imageExhibit.Width(), imageExhibit.Height());

			var inputPath = Path.Combine(ExhibitFolderPath, SiteFileName);
			var thumbFileName = Thumbnail.Create(inputPath, ThumbFolderPath, thumbnailImageSize);
			log.Info("Using " + thumbFileName + " from " + SiteFileName);
			var thumbHref = GedSitePaths.ThumbFolderHRef + thumbFileName;

			return (thumbHref, thumbnailImageSize.Width, thumbnailImageSize.Height);
		}

		return (string.Empty, 0, 0);
	}
}
