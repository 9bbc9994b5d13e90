/*
 * Builds the HTML for a person's main picture: a sized div holding a thumbnail image, linked to
 * the person's page when a link exists. The thumbnail and its size come from the image embed
 * handler, which is fetched once and kept. Class and alignment are stored together so the class
 * attribute is rebuilt whenever either changes.
 */
using CalnoVia.Genealogy;
using static CalnoVia.Html.HtmlUtility;

namespace GedSite.ExhibitHandlers;

public class PrimaryImage {

	private readonly OutputContext _oc;
	private string? _alignment;
	private string? _classAttribute;
	private string? _cssClass;
	private ImageEmbed? _imageExhibitHandler;
	private int _width;
	private int _height;

	public PrimaryImage(OutputContext outputContext) {
		_oc = outputContext;
		SetClassAttribute("img", "left");
	}

	public string? Alignment {
		get => _alignment;
		set => SetClassAttribute(CssClass, value);
	}

	public string? CssClass {
		get => _cssClass;
		set => SetClassAttribute(value, Alignment);
	}

	private void SetClassAttribute(string? cssClass, string? alignment) {
		_cssClass = cssClass;
		_alignment = alignment;
		// With class img and alignment left, as set in the constructor, the attribute holds img
		// img-left.
		_classAttribute = ($"{cssClass} {cssClass}-{alignment}").GetClassAttribute();
	}

	public int Width { get => _width; set => _width = value; }

	public int Height { get => _height; set => _height = value; }

	public string GetImageHtml(Person person, ImageExhibit imageExhibit) {
		if (_imageExhibitHandler == null) {
			// The cast requires the handler registered for file exhibits on biography pages to be
			// an ImageEmbed.
			_imageExhibitHandler = (ImageEmbed)_oc.ExhibitsHandler.GetHandler(ExhibitType.File, ExhibitPage.Bio);
		}

		var (imageHref, imageWidth, imageHeight) = _imageExhibitHandler.GetImageExhibitInfo(imageExhibit, Width, Height);
		var html = $"<img alt=\"\" src=\"{imageHref}\">";
		html = WrapWithPersonLink(_oc, person, html);

		// When the handler made no thumbnail, the src is empty and the div is sized zero by zero.
		return $"<div {_classAttribute} style=\"width:{imageWidth}px;height:{imageHeight}px\">{html}</div>";
	}

	private static string WrapWithPersonLink(OutputContext outputContext, Person person, string text) {
		var href = outputContext.PersonLink.GetFullHRef(person.ID);
		if (!string.IsNullOrEmpty(href)) {
			return ($"<a href=\"{href}\">{text}</a>");
		}

		return text;
	}
}
