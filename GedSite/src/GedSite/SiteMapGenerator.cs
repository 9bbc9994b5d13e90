/*
 * Writes an XML sitemap listing each .htm or .html file under a root folder, with a URL built from
 * the base URL and the file's path relative to the root, plus its last write time. Generate pulls
 * entries one at a time from GetUrls, so the folder is walked while the XML is being written.
 * MapIndexToFolder must be set before Generate is called to take effect.
 */
using System.Globalization;
using System.Text;
using System.Xml;
using CalnoVia.Utility;

namespace GedSite
{
    class SiteMapGenerator
    {
        private readonly string _rootFolder;

        private readonly string _baseUrl;

        /// <summary>
        /// The set ignores case, so files ending in ".HTML" or ".Htm" are included as well.
        /// </summary>
        private static readonly HashSet<string> AllowedExtensions = new(StringComparer.OrdinalIgnoreCase) { ".htm", ".html" };

        /// <summary>
        /// Defaults to false; when true, index pages are listed under their folder's URL instead of
        /// their file name.
        /// </summary>
        private bool _mapIndexToFolder;

        /// <summary>
        /// Trailing separators are trimmed from both values, so the later joins insert exactly one
        /// "/" between the base URL and the relative path.
        /// </summary>
        public SiteMapGenerator(string rootFolder, string baseUrl)
        {
            if (!Directory.Exists(rootFolder))
                throw new DirectoryNotFoundException("Folder not found: " + rootFolder);

            _rootFolder = rootFolder.TrimEnd(Path.DirectorySeparatorChar);
            _baseUrl = baseUrl.TrimEnd('/');
        }

        public bool MapIndexToFolder
        {
            get => _mapIndexToFolder;
            set => _mapIndexToFolder = value;
        }

        public void Generate(string outputFilePath)
        {
            var settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = Encoding.UTF8
            };

            // The using declaration disposes the writer when Generate returns, which flushes and
            // closes the output file.
            using var writer = XmlWriter.Create(outputFilePath, settings);

            writer.WriteStartDocument();
            // The "url", "loc" and "lastmod" elements are written without a namespace argument, so
            // they fall under the default namespace declared here.
            writer.WriteStartElement("urlset", "http://www.sitemaps.org/schemas/sitemap/0.9");

            foreach (var url in GetUrls())
            {
                writer.WriteStartElement("url");
                writer.WriteElementString("loc", url.Location);
                writer.WriteElementString("lastmod", url.LastModified);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Both values are already formatted strings, so Generate writes them directly with no
        /// further conversion.
        /// </summary>
        private sealed class SitemapUrl
        {
            public string Location { get; set; } = string.Empty;
            public string LastModified { get; set; } = string.Empty;
        }

        private IEnumerable<SitemapUrl> GetUrls()
        {
            // Subfolders are searched recursively, and files come in the order the file system
            // returns them, not sorted.
            foreach (var file in Directory.EnumerateFiles(_rootFolder, "*", SearchOption.AllDirectories))
            {
                var extension = Path.GetExtension(file);

                if (!AllowedExtensions.Contains(extension))
                    continue;

                var relative = DirectoryUtility.TryGetRelativePath(_rootFolder, file);

                if (_mapIndexToFolder)
                {
                    // A leading "/" is added so that a root "index.html" also matches, while a
                    // name like "myindex.html" does not.
                    if (("/" + relative).EndsWith("/index.html", StringComparison.OrdinalIgnoreCase) ||
                        ("/" + relative).EndsWith("/index.htm", StringComparison.OrdinalIgnoreCase))
                    {
                        int lastSlash = relative.LastIndexOf('/');
                        // "a/index.htm" becomes "a/", and a root "index.htm" becomes empty, which
                        // maps to the base URL with a trailing "/".
                        relative = lastSlash >= 0 ? relative.Substring(0, lastSlash + 1) : string.Empty;
                    }
                }

                var location = string.IsNullOrEmpty(relative)
                    ? _baseUrl + "/"
                    : _baseUrl + "/" + relative;

                // The time is taken in UTC but printed with zzz, which adds the local machine's
                // offset, so the offset may not match the UTC time.
                var lastModified = File.GetLastWriteTimeUtc(file)
                                       .ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);

                yield return new SitemapUrl
                {
                    Location = location,
                    LastModified = lastModified
                };
            }
        }
    }
}
