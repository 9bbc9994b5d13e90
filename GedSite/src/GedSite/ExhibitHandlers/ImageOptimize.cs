/*
 * Wraps the imaging library's optimizer with size and dimension targets from settings, writing
 * into the exhibit output folder and using the site's cache folder, which is created up front.
 * Optimize passes through the optimizer's result and logs only when the file was changed.
 */
using System.Reflection;

using CalnoVia.Imaging;
using CalnoVia.Utility;

namespace GedSite.ExhibitHandlers;

sealed class ImageOptimize {
	private readonly OptimizeImage _optimizeImage;

	public ImageOptimize(OutputContext outputContext) {
		GedSitePaths outputPaths = (GedSitePaths)outputContext.PropertiesContext.Paths;
		Directory.CreateDirectory(outputPaths.CacheFolder());
		var outputFolder = outputContext.PropertiesContext.Paths.OutputFolder(GedSitePaths.ExhibitFolderName);
		_optimizeImage = new(outputFolder) {
			TargetLength = outputContext.File.GetValueInt("exhibits.optimize-length") * 1024,
			TargetWidth = outputContext.File.GetValueInt("exhibits.optimize-width"),
			TargetHeight = outputContext.File.GetValueInt("exhibits.optimize-height"),
			JpegOnly = false,
			CacheDirectory = outputPaths.CacheFolder(),
		};
	}

	public OptimizeResults Optimize(string inputPath, string outputFileName) {
		var result = _optimizeImage.Optimize(inputPath, outputFileName);
		if (result.Modified) {
			log.Info("{0} => {1} {2}", inputPath, result.FileName, result);
		}

		return result;
	}

	static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
}
