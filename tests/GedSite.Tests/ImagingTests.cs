/*
 * Tests image handling against a JPEG drawn into a fresh temporary folder. Metadata reads the file
 * type and size, shrink-only resizing keeps the aspect ratio, a thumbnail is written under a
 * stable name, and an image tag takes its size from the file. A second test converts stored color
 * values to CSS.
 */
using System.Drawing;
using System.Drawing.Imaging;
using CalnoVia.Html;
using CalnoVia.Imaging;
using MetadataExtractor.Util;
using Xunit;

namespace GedSite.Tests;

public class ImagingTests
{
	[Fact]
	public void ImageSizeAndThumbnailComeFromARealFile()
	{
		string folder = System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs-img-" + Guid.NewGuid().ToString("N"))).FullName;
		string jpeg = Path.Combine(folder, "photo.jpg");
		using (var bitmap = new Bitmap(400, 200))
		{
			using (var g = Graphics.FromImage(bitmap))
				g.Clear(Color.SteelBlue);
			bitmap.Save(jpeg, ImageFormat.Jpeg);
		}

		var metadata = new ImageMetadata(jpeg);
		Assert.Equal(FileType.Jpeg, metadata.FileType);
		Assert.Equal((400, 200), (metadata.Width, metadata.Height));
		// A missing file gives FileType.Unknown rather than throwing.
		Assert.Equal(FileType.Unknown, new ImageMetadata(Path.Combine(folder, "missing.jpg")).FileType);

		// Fitting 400 by 200 into 100 by 100 scales both sides by a quarter, giving 100 by 50. An
		// image of 40 by 20 already fits and is not enlarged.
		var size = new ImageSize(100, 100).ResizeShrinkOnly(metadata.Width, metadata.Height);
		Assert.Equal((100, 50), (size.Width, size.Height));
		var small = new ImageSize(100, 100).ResizeShrinkOnly(40, 20);
		Assert.Equal((40, 20), (small.Width, small.Height));

		string thumbFolder = Path.Combine(folder, "th");
		string name = Thumbnail.Create(jpeg, thumbFolder, size);
		// Calling Create again with the same source and size returns the same file name.
		Assert.Equal(name, Thumbnail.Create(jpeg, thumbFolder, size));
		using (var thumb = Image.FromFile(Path.Combine(thumbFolder, name)))
			Assert.Equal(new Size(100, 50), thumb.Size);

		var html = new HtmlBuilder();
		// The width and height in the tag come from the source file, 400 by 200, not from the
		// thumbnail the tag points to.
		new HtmlImage(jpeg) { HRef = "../th/" + name }.AddImageTag(html, true);
		Assert.Equal($"<img src=\"../th/{name}\" width=\"400\" height=\"200\" alt=\"\">", html.ToString());
		System.IO.Directory.Delete(folder, true);
	}

	[Fact]
	public void StoredColorsBecomeCssValues()
	{
		Assert.Equal("#ff0000", CalnoVia.Colors.CssColor.ColorNameToHex("Red"));
		Assert.Equal("#12ab34", CalnoVia.Colors.CssColor.ColorNameToHex("#12ab34"));
		// Color names become hex, a hex value passes through, and an unknown name is returned
		// unchanged.
		Assert.Equal("notacolor", CalnoVia.Colors.CssColor.ColorNameToHex("notacolor"));
		Assert.Equal("#000080", CalnoVia.Colors.CssColor.ColorValue("-16777088"));
		// Four comma-separated values become rgba with the first as alpha, so 128 out of 255 gives
		// 0.502.
		Assert.Equal("rgba(255,0,0,0.502)", CalnoVia.Colors.CssColor.ColorValue("128,255,0,0"));
		Assert.Equal("navy", CalnoVia.Colors.CssColor.ColorValue("navy"));
	}
}
