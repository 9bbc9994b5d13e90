/*
 * Shared base for the embedded and linked image handlers, changing how an image file reaches the
 * exhibit folder and how its dimensions are known afterwards. When optimization is enabled in
 * settings, copying goes through the optimizer; otherwise the base copy is used. Overrides return
 * a shallow copy when dimensions change, so the exhibit passed in keeps its values.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Utility;
using CalnoVia.Imaging;
using CalnoVia.Properties;

namespace GedSite.ExhibitHandlers;

/// <summary>
/// Base class for embedded and linked image handlers
/// </summary>
abstract class ImageHandler : ExhibitHandler {
	private readonly ImageOptimize? _imageOptimize;

	public ImageHandler(OutputContext outputContext, FileCopier fileCopier)
		: base(outputContext, fileCopier) {
		if (outputContext.File.GetValueBoolean("exhibits.optimize-image-files", false)) _imageOptimize = new(outputContext);
	}

	/// <summary>
	/// Optimize image file
	/// </summary>
	protected override Exhibit CopyExhibitFile(Exhibit exhibit, string outputFileName) {
		if (_imageOptimize == null) return base.CopyExhibitFile(exhibit, outputFileName);

		// If the optimizer reports a change, the copy gets the optimized dimensions and
		// SiteFileName switches to the optimizer's file name, which later hrefs use; if not, the
		// source is copied as is under the requested name.
		var optResults = _imageOptimize.Optimize(exhibit.FilePath, outputFileName);
		if (optResults.Modified) {
			var currentExhibit = (ImageExhibit)exhibit.ShallowCopy();
			currentExhibit.UpdateDimensions(optResults.Width, optResults.Height);
			SiteFileName = optResults.FileName;
			return currentExhibit;
		}

		fileCopier.Copy(exhibit.FilePath, GedSitePaths.ExhibitFolderName, outputFileName);
		return exhibit;
	}

	/// <summary>
	/// Get the image from the output file and update its width and height.
	/// </summary>
	protected override Exhibit GetExhibitForOutputFile(Exhibit exhibit, string outputFile) {
		var result = (ImageExhibit)exhibit.ShallowCopy();

		// Dimensions are read from the file already present in the exhibit folder rather than from
		// the source.
		var outputPath = Path.Combine(ExhibitFolderPath, outputFile);
		var imageMetadata = new ImageMetadata(outputPath);
		result.UpdateDimensions(imageMetadata.Width, imageMetadata.Height);
		return result;
	}
}
