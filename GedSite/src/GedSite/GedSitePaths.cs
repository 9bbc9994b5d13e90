/*
 * Derives a project's input, output and cache folders from one base file path, and turns file
 * paths inside those folders into relative URLs or paths. Setting BasePath removes the file
 * extension and calls OnBasePathChange, which appends "-i", "-o" and "-c" to form the three
 * folders; until then the folder getters return null. Example: "D:\Proj\tree.gsfile" gives base
 * "D:\Proj\tree" and input folder "D:\Proj\tree-i". The static properties hold the site's fixed
 * folder names and "../"-prefixed HRefs, and their protected setters let derived classes change
 * them.
 */
using System.IO;
using CalnoVia.Text;
using CalnoVia.Utility;

namespace GedSite
{
    /// <summary>
    /// Manages output publish folders
    /// </summary>
    public class GedSitePaths : IRelativePaths
    {
        protected const string kInputFolderSuffix = @"-i";
        protected const string kOutputFolderSuffix = @"-o";
        protected const string kCacheFolderSuffix = @"-c";
        private string basePath;
        protected string cacheFolder;
        protected string inputFolder;
        protected string outputFolder;

        public static string CSSFolderName { get; protected set; } = "CSS";

        public static string ExhibitFolderHRef { get; protected set; } = @"../ex/";
        public static string ExhibitFolderName { get; protected set; } = @"ex";
        public static string ExhibitPagesFolderHRef { get; protected set; } = @"../up/";
        public static string ExhibitPagesFolderName { get; protected set; } = @"up";
        public static string ExhibitPageNameFormat { get; protected set; } = @"e{0}.htm";
        public static string IncludeFolderName { get; protected set; } = @"include";
        public static string JavascriptFolderHRef { get; protected set; } = @"../js/";
        public static string JavascriptFolderName { get; protected set; } = @"js";
        public static string NameIndexFolderHRef { get; protected set; } = @"../up/";
        public static string NameIndexFolderName { get; protected set; } = @"up";

        public static string PlacePageUrlFormat { get; protected set; } = @"../{0}/pi{1}.htm";
        public static string PlacePagesFolderHRef { get; protected set; } = @"../up/";
        public static string PlacePagesFolderName { get; protected set; } = @"up";
        public static string PlacePageFilenameFormat { get; protected set; } = @"pi{0}.htm";

        public static string SourcePagesFolderHRef { get; protected set; } = @"../sp/";
        public static string SourcePagesFolderName { get; protected set; } = @"sp";

        public static string StylesFolderHRef { get; protected set; } = @"../st/";
        public static string StylesFolderName { get; protected set; } = @"st";
        public static string ThumbFolderHRef { get; protected set; } = @"../ti/";
        public static string ThumbFolderName { get; protected set; } = @"ti";
        public static string UserImagesFolderHRef { get; protected set; } = @"../ui/";
        public static string UserImagesFolderName { get; protected set; } = @"ui";
        public static string UserPagesFolderHRef { get; protected set; } = @"../up/";
        public static string UserPagesFolderName { get; protected set; } = @"up";

        public string BasePath { get => basePath;
            set
            {
                basePath = Path.Combine(Path.GetDirectoryName(value), Path.GetFileNameWithoutExtension(value));
                OnBasePathChange();
            }
        }

        /// <summary>
        /// Virtual so derived classes can add folders; an override that does not call this base
        /// version leaves the three folders unset.
        /// </summary>
        protected virtual void OnBasePathChange()
        {
            cacheFolder = basePath + kCacheFolderSuffix;
            inputFolder = basePath + kInputFolderSuffix;
            outputFolder = basePath + kOutputFolderSuffix;
        }

        public string CacheFolder() => cacheFolder;

        /// <summary>
        /// Works from the given path alone, not BasePath. Example: "D:\Proj\tree.gsfile" gives
        /// "D:\Proj\tree-i". A path with no extension throws IOException.
        /// </summary>
        public string GetInputFolderPath(string path)
        {
            if (Path.GetExtension(path).IsNullOrEmpty())
                throw new IOException("No extension on path '" + path + "'");
            string folderPath = Path.GetDirectoryName(path);
            string fileName = Path.GetFileNameWithoutExtension(path);
            return Path.Combine(folderPath, fileName + kInputFolderSuffix);
        }

        public string InputFolder() => inputFolder;

        public string InputFolder(string subfolder) => Path.Combine(inputFolder, subfolder);

        public string InputFile(string filename) => Path.Combine(inputFolder, filename);

        public string InputFile(string subfolder, string filename) => Path.Combine(inputFolder, subfolder, filename);

        public string OutputFolder() => outputFolder;

        public string OutputFolder(string subfolder) => Path.Combine(outputFolder, subfolder);

        public string OutputFile(string filename) => Path.Combine(outputFolder, filename);

        public string OutputFile(string subfolder, string filename) => Path.Combine(outputFolder, subfolder, filename);

        /// <summary>
        /// Tries the output folder first, then the input folder, and returns empty if the path is
        /// in neither. Both give the same "../" form, so the result does not show which folder
        /// matched.
        /// </summary>
        public string RelativeUrl(string filepath)
        {
            string relativePath = GetRelativeUrl(OutputFolder(), filepath);
            if (String.IsNullOrEmpty(relativePath))
                relativePath = GetRelativeUrl(InputFolder(), filepath);

            return relativePath;
        }

        static string GetRelativeUrl(string basePath, string path)
        {
            if (path.StartsWithIgnoreCase(basePath))
            {
                string relativePath = path.Substring(basePath.Length + 1).Replace('\\', '/');
                return @"../" + relativePath;
            }

            return String.Empty;
        }

        /// <summary>
        /// Same output-then-input order as RelativeUrl, but yields a file-system relative path
        /// through DirectoryUtility.
        /// </summary>
        public string RelativePath(string filepath)
        {
            string relativePath = DirectoryUtility.TryGetRelativePath(OutputFolder(), filepath);
            if (String.IsNullOrEmpty(relativePath))
                relativePath = DirectoryUtility.TryGetRelativePath(InputFolder(), filepath);

            return relativePath;
        }
    }
}
