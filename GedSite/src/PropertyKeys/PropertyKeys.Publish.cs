/*
 * Holds publishing key strings, all prefixed "publish.", for settings such as base URL, FTP
 * fields, sitemap and JSON-LD flags; only UploadMethod lists options.
 */
namespace PropertyKeys
{
    static class Publish
    {
        public const string AddCanonicalLinks = "publish.add-canonical-links";
        public const string AddJsonLd = "publish.add-json-ld";
        public const string BaseUrl = "publish.base-url";
        public const string CreateSitemap = "publish.create-sitemap";
        public const string FhhServerId = "publish.fhh-server-id";
        public const string FtpPassword = "publish.ftp-password";
        public const string FtpServer = "publish.ftp-server";
        public const string FtpUser = "publish.ftp-user";
        public const string LabelFhh = "publish.label-fhh";
        public const string Subfolder = "publish.subfolder";
        /// <summary>
        /// The two upload options are bare words, so a matching value is "compressed" or
        /// "file-by-file", never carrying the "publish." prefix.
        /// </summary>
        public const string UploadMethod = "publish.upload-method";
        public const string UploadMethod_Compressed = "compressed";
        public const string UploadMethod_FileByFile = "file-by-file";
        public const string UseSharedLibraries = "publish.use-shared-libraries";
    }
}
