using System.Drawing;
using CalnoVia.Html;

namespace CalnoVia.Genealogy;

/// <summary>
/// Something that exhibits (images, documents, ...) hang on: a person, family, tag, source, citation or place.
/// </summary>
public interface IHasExhibits
{
	List<Exhibit> Exhibits { get; }
}

public enum ExhibitType
{
	Image,
	Text,
	File,
	Document,
	Audio,
	Video,
}

/// <summary>
/// What an exhibit is shown with.
/// </summary>
public enum ExhibitParent
{
	Person,
	Family,
	Tag,
	SourceCitation,
	Source,
	Place,
	/// <summary>
	/// A person shown on their own (a chart or a picture of the person).
	/// </summary>
	Individual,
}

/// <summary>
/// Which text an image's caption is made of (exhibits.caption-preference).
/// </summary>
public enum ImageCaptionPreference
{
	Title,
	ShortTitle,
	Note,
	TitleAndNote,
	FileName,
	None,
}

/// <summary>
/// A multimedia object: a file (image, document, sound, video), a link, or text held in the database.
/// </summary>
public class Exhibit
{
	private static readonly Dictionary<string, ExhibitType> typeByExtension = new(StringComparer.OrdinalIgnoreCase)
	{
		[".jpg"] = ExhibitType.Image, [".jpeg"] = ExhibitType.Image, [".png"] = ExhibitType.Image, [".gif"] = ExhibitType.Image,
		[".bmp"] = ExhibitType.Image, [".tif"] = ExhibitType.Image, [".tiff"] = ExhibitType.Image, [".webp"] = ExhibitType.Image,
		[".txt"] = ExhibitType.Text, [".htm"] = ExhibitType.Text, [".html"] = ExhibitType.Text, [".rtf"] = ExhibitType.Text,
		[".pdf"] = ExhibitType.Document, [".doc"] = ExhibitType.Document, [".docx"] = ExhibitType.Document, [".odt"] = ExhibitType.Document,
		[".mp3"] = ExhibitType.Audio, [".wav"] = ExhibitType.Audio, [".m4a"] = ExhibitType.Audio, [".ogg"] = ExhibitType.Audio,
		[".mp4"] = ExhibitType.Video, [".mov"] = ExhibitType.Video, [".avi"] = ExhibitType.Video, [".webm"] = ExhibitType.Video, [".m4v"] = ExhibitType.Video,
	};

	/// <summary>
	/// Image kinds a browser shows as they are.
	/// </summary>
	private static readonly HashSet<string> webImageExtensions = new(StringComparer.OrdinalIgnoreCase) { ".jpg", ".jpeg", ".png", ".gif", ".webp", ".bmp" };

	public Exhibit(int id, ExhibitType exhibitType)
	{
		ID = id;
		ExhibitType = exhibitType;
	}

	public int ID { get; }

	public string? Title { get; set; }

	/// <summary>
	/// The note, made ready for a page.
	/// </summary>
	public string? Note { get; set; }

	/// <summary>
	/// The note as the data file holds it.
	/// </summary>
	public string? RawNote { get; set; }

	/// <summary>
	/// The full path of the file (or, for a cropped image once cropped, of the cropped file).
	/// </summary>
	public string? FilePath { get; set; }

	/// <summary>
	/// A web address the exhibit is, or comes from.
	/// </summary>
	public string? Url { get; set; }

	/// <summary>
	/// The exhibit is a file or link outside the database, not text held in it.
	/// </summary>
	public bool IsExternal { get; set; } = true;

	public ExhibitType ExhibitType { get; set; }

	/// <summary>
	/// Marked primary (the person's main picture); null when the data file does not say.
	/// </summary>
	public bool? IsPrimary { get; set; }

	/// <summary>
	/// The file kind the data file names (GEDCOM FORM), without a dot.
	/// </summary>
	public string Format { get; set; } = string.Empty;

	/// <summary>
	/// Whoever links to the exhibit: people, families, tags, sources, citations, places.
	/// </summary>
	public List<IHasExhibits>? Referers { get; set; }

	/// <summary>
	/// Other named values of the exhibit (RemoteId, RemoteType, ...).
	/// </summary>
	public Dictionary<string, string> Attributes { get; } = new(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// The named value, or "" when the exhibit has none.
	/// </summary>
	public string GetAttribute(string name) => Attributes.TryGetValue(name, out string? value) ? value : string.Empty;

	public void AddReferer(IHasExhibits referer)
	{
		Referers ??= new List<IHasExhibits>();
		if (!Referers.Contains(referer))
			Referers.Add(referer);
		if (!referer.Exhibits.Contains(this))
			referer.Exhibits.Add(this);
	}

	public Exhibit ShallowCopy() => (Exhibit)MemberwiseClone();

	/// <summary>
	/// The kind of exhibit by a file name's extension; a file of no known kind is a <see cref="ExhibitType.File"/>.
	/// </summary>
	public static ExhibitType GetTypeFromFileName(string? fileName)
	{
		string extension = Path.GetExtension(fileName ?? string.Empty);
		return typeByExtension.TryGetValue(extension, out ExhibitType type) ? type : ExhibitType.File;
	}

	/// <summary>
	/// The kind the exhibit is shown as on a web page: an image a browser cannot show (a TIFF) and
	/// text kept in a file a browser cannot show (RTF) are offered as files.
	/// </summary>
	public static ExhibitType GetAdjustedWebType(Exhibit exhibit)
	{
		string extension = Path.GetExtension(exhibit.FilePath ?? string.Empty);
		switch (exhibit.ExhibitType)
		{
			case ExhibitType.Image:
				return webImageExtensions.Contains(extension) ? ExhibitType.Image : ExhibitType.File;
			case ExhibitType.Text:
				if (exhibit.IsExternal && !string.IsNullOrEmpty(extension) && !extension.Equals(".txt", StringComparison.OrdinalIgnoreCase)
					&& !extension.StartsWith(".htm", StringComparison.OrdinalIgnoreCase))
					return ExhibitType.File;
				return ExhibitType.Text;
			default:
				return exhibit.ExhibitType;
		}
	}

	public override string ToString() => Title ?? FilePath ?? ID.ToString();
}

/// <summary>
/// An image exhibit, perhaps showing only a cropped part of its file.
/// </summary>
public sealed partial class ImageExhibit : Exhibit
{
	private int _width = -1;
	private int _height = -1;

	public ImageExhibit(int id) : base(id, ExhibitType.Image)
	{
	}

	public string? ShortTitle { get; set; }

	/// <summary>
	/// The image file as the data file names it, before any cropping.
	/// </summary>
	public string RawFilePath { get; set; } = string.Empty;

	/// <summary>
	/// The part of the image file the exhibit shows, in pixels; null for the whole image.
	/// </summary>
	public Rectangle? CropArea { get; set; }

	public bool IsCropped => CropArea != null;

	/// <summary>
	/// The name the cropped image is saved under: the file name with the area added.
	/// </summary>
	public string CroppedFileName => CropArea == null ? Path.GetFileName(RawFilePath)
		: Path.GetFileNameWithoutExtension(RawFilePath) + $"_crop_{CropArea.Value.X}_{CropArea.Value.Y}_{CropArea.Value.Width}_{CropArea.Value.Height}" + Path.GetExtension(RawFilePath);

	public int CroppedWidth => CropArea?.Width ?? Width();

	public int CroppedHeight => CropArea?.Height ?? Height();

	public bool FileExists() => !string.IsNullOrEmpty(FilePath) && File.Exists(FilePath);

	/// <summary>
	/// The width in pixels, read from the file the first time (0 when it cannot be read).
	/// </summary>
	public int Width()
	{
		ReadDimensions();
		return _width;
	}

	public int Height()
	{
		ReadDimensions();
		return _height;
	}

	public void UpdateDimensions(int width, int height)
	{
		_width = width;
		_height = height;
	}

	private void ReadDimensions()
	{
		if (_width >= 0)
			return;
		_width = 0;
		_height = 0;
		if (!FileExists())
			return;
		try
		{
			using FileStream stream = File.OpenRead(FilePath!);
			using Image image = Image.FromStream(stream, false, false);
			_width = image.Width;
			_height = image.Height;
		}
		catch (Exception)
		{
			// A file that is not an image a reader knows keeps no size.
		}
	}

	/// <summary>
	/// The caption the preference asks for; the title when that part is empty.
	/// </summary>
	public string Caption(ImageCaptionPreference preference)
	{
		string caption = preference switch
		{
			ImageCaptionPreference.ShortTitle => ShortTitle ?? string.Empty,
			ImageCaptionPreference.Note => Note ?? string.Empty,
			ImageCaptionPreference.TitleAndNote => string.IsNullOrEmpty(Note) ? Title ?? string.Empty
				: string.IsNullOrEmpty(Title) ? Note! : Title + ". " + Note,
			ImageCaptionPreference.FileName => Path.GetFileName(FilePath ?? string.Empty),
			ImageCaptionPreference.None => string.Empty,
			_ => Title ?? string.Empty,
		};
		if (string.IsNullOrEmpty(caption) && preference != ImageCaptionPreference.None)
			caption = Title ?? string.Empty;
		return caption;
	}

	/// <summary>
	/// The image for a page: its caption by the preference, its note (unless the caption holds it),
	/// its size, and the title for the alt and title attributes.
	/// </summary>
	public HtmlImage ToHtmlImage(ImageCaptionPreference preference)
	{
		string caption = Caption(preference);
		return new HtmlImage
		{
			Caption = caption,
			Note = preference is ImageCaptionPreference.Note or ImageCaptionPreference.TitleAndNote ? string.Empty : Note ?? string.Empty,
			Width = Width(),
			Height = Height(),
			AltAttribute = Title ?? string.Empty,
			TitleAttribute = Title ?? string.Empty,
		};
	}

	/// <summary>
	/// The preference for a caption-preference value: title, short-title, note, title-note, file-name, none.
	/// </summary>
	public static ImageCaptionPreference GetCaptionPreferenceFromKey(string key) => key switch
	{
		"short-title" => ImageCaptionPreference.ShortTitle,
		"note" or "description" => ImageCaptionPreference.Note,
		"title-note" or "title-description" => ImageCaptionPreference.TitleAndNote,
		"file-name" => ImageCaptionPreference.FileName,
		"none" => ImageCaptionPreference.None,
		_ => ImageCaptionPreference.Title,
	};
}
