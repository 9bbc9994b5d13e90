/*
 * Holds the settings that steer how an embedded image is drawn; everything but the note flag is
 * fixed at construction, and alignment is stored in lower case.
 */
using CalnoVia.Genealogy;

namespace GedSite.ExhibitHandlers;

public class ImageRenderOptions {
	private readonly string _alignment;
	private readonly bool _caption;
	private readonly string _cssClass;
	private readonly int _height;
	private readonly string _href;
	private readonly bool _lightBox;
	private bool _note;
	private readonly int _width;

	public ImageRenderOptions(string alignment, int width, int height, string href, string cssClass, bool lightBox, bool caption) {
		_alignment = alignment.ToLower();
		_width = width;
		_height = height;
		_href = href;
		_cssClass = cssClass;
		_lightBox = lightBox;
		_caption = caption;
		// Notes start off; callers turn them on through the setter.
		Note = false;
	}

	public string Alignment { get => _alignment; }

	public bool Caption { get => _caption; }

	public string CssClass { get => _cssClass; }

	public int Height { get => _height; }

	public string HRef { get => _href; }

	public bool LightBox { get => _lightBox; }

	public bool Note { get => _note; set => _note = value; }

	public int Width { get => _width; }

	/// <summary>
	/// Maps an alignment back to a page kind: left gives Journal, right gives Tag, and any other
	/// value, including center, gives Source, matching the fixed alignments ImageEmbed assigns to
	/// those pages. Comparison ignores case.
	/// </summary>
	public static ExhibitPage GetExhibitPageFromAlignment(string alignment) {
		ExhibitPage result;
		switch (alignment.ToLower()) {
			case "left":
				result = ExhibitPage.Journal;
				break;
			case "right":
				result = ExhibitPage.Tag;
				break;
			default:
				result = ExhibitPage.Source;
				break;
		}

		return result;
	}
}
