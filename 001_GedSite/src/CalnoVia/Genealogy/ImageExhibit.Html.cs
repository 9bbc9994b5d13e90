using CalnoVia.Html;

namespace CalnoVia.Genealogy;

public sealed partial class ImageExhibit
{
	/// <summary>
	/// The image as the site shows it: its size, the caption of the preference, its note, and its
	/// title as alt and title text. The href is left for the caller to set.
	/// </summary>
	public HtmlImage ToHtmlImage(ImageCaptionPreference preference)
	{
		return new HtmlImage
		{
			Width = Width(),
			Height = Height(),
			Caption = Caption(preference),
			Note = Note ?? string.Empty,
			AltAttribute = Title ?? string.Empty,
			TitleAttribute = Title ?? string.Empty,
		};
	}
}
