/*
 * Downloads remote media for exhibits into the configured media folder when its property button is
 * clicked. ClickAsync resets the counters and log, collects distinct key and type pairs from the
 * exhibits, and drops those whose file already exists. It downloads the rest concurrently over one
 * HttpClient, then writes a summary to the log and, when the sender is a Control, shows a success
 * or failure message. The concurrent downloads share the counters and the writer, so counters
 * change through Interlocked and lines go through a synchronized TextWriter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Text;
using CalnoVia.Utility;


namespace GedSite
{
    public sealed class DownloadAncestryMediaHandler
        :
            IPropertyButtonHandler
    {
        /// <summary>
        /// Identifies one remote file by key and file type; the hash uses only the key, while the
        /// default struct equality still compares both fields, so a HashSet merges entries only
        /// when key and type both match.
        /// </summary>
        private readonly struct RemoteMedia
        {
            public RemoteMedia(string key, string type)
            {
                Key = key;
                Type = type;
            }

            public string Key { get; }

            public string Type { get; }

            public override int GetHashCode()
            {
                return Key.GetHashCode();
            }
        }

        private const string kUrlPrefix =
            "https://www.ancestry.com/api/media/retrieval/v2/image/namespaces/1093/media/";

        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());


        private readonly PropertiesContext _pc;

        private readonly PropertyDefinitionButton _pdButton;

        /// <summary>
        /// Read once in the constructor, so a later change to the media-folder property is not seen
        /// by this handler.
        /// </summary>
        private readonly string _outputFolder;

        private int _candidates;
        private int _skipped;
        private int _attempted;
        private int _downloaded;
        private int _failed;

        /// <summary>
        /// Synchronized wrapper over _log, recreated on each click so every run writes into a fresh
        /// builder.
        /// </summary>
        private TextWriter _textWriter;
        private StringBuilder _log;


        public DownloadAncestryMediaHandler(
                PropertiesContext propertiesContext,
                PropertyDefinitionButton pdButton)
        {
            _pc = propertiesContext;
            _pdButton = pdButton;

            _outputFolder = _pc.File.GetValueString("exhibits.media-folder");
        }

        public async Task ClickAsync(object sender)
        {
            // Counters are reset on every click so the summary describes this run only.
            ResetCounts();

            _log = new StringBuilder();
            _log.AppendLine();
            _textWriter = GetTextWriter(_log);

            List<RemoteMedia> candidates = GetCandidates();
            _candidates = candidates.Count;

            // Candidates whose file is already in the output folder are logged and counted as
            // skipped here.
            List<RemoteMedia> remoteImages = RemoveExistingFiles(candidates);

            if (remoteImages.Count > 0)
            {
                await DownloadMultipleImagesAsync(remoteImages);
            }

            WriteSummary();

            log.WriteLine(_log.ToString());

            // The message needs a Control to Invoke on; the key depends only on whether any
            // download failed.
            if (sender is Control control)
            {
                string msg = string.Format(
                        _pc.GetName(_failed == 0 ? "ui.async-complete-success" : "ui.async-complete-failure"),
                        _pdButton.Name);

                control.Invoke(() =>
                {
                    Messenger.ShowMsg(
                            Messenger.MessageSeverity.Information,
                            msg,
                            MessageBoxButtons.OK);
                });
            }
        }

        private void ResetCounts()
        {
            _candidates = 0;
            _skipped = 0;
            _attempted = 0;
            _downloaded = 0;
            _failed = 0;
        }

        private static TextWriter GetTextWriter(StringBuilder sb)
        {
            return TextWriter.Synchronized(new StringWriter(sb));
        }

        /// <summary>
        /// Exhibits missing either RemoteId or RemoteType are left out, and the set drops
        /// duplicates, so exhibits sharing the same key and type yield one download.
        /// </summary>
        private static List<RemoteMedia> GetCandidates()
        {
            var exhibits = Database.GetAllExhibits();

            var candidatesHS = new HashSet<RemoteMedia>();

            foreach (Exhibit exhibit in exhibits)
            {
                string id = exhibit.GetAttribute("RemoteId");

                if (id.IsNullOrEmpty())
                {
                    continue;

                }

                string type = exhibit.GetAttribute("RemoteType");

                if (type.IsNullOrEmpty())
                {
                    continue;
                }

                candidatesHS.Add(new RemoteMedia(id, type));
            }

            return candidatesHS.ToList();
        }

        private List<RemoteMedia> RemoveExistingFiles(IEnumerable<RemoteMedia> candidates)
        {
            return candidates.Where(remoteImage =>
            {
                // GetFileName keeps only the last path segment of key plus type, e.g. key "a/b"
                // and type "jpg" give "b.jpg"; the download builds the same name, and _skipped
                // grows only as ToList enumerates the lazy Where.
                var filePath = Path.GetFileName(remoteImage.Key + '.' + remoteImage.Type);
                if (File.Exists(Path.Combine(_outputFolder, filePath)))
                {
                    _textWriter.WriteLine($"Skipping existing file {filePath}");
                    _skipped++;
                    return false;
                }
                return true;
            }).ToList();
        }

        private async Task DownloadMultipleImagesAsync(IEnumerable<RemoteMedia> media)
        {
            // The client is disposed only after every request has finished, because WhenAll is
            // awaited inside the using scope.
            using var client = new HttpClient();

            await Task.WhenAll(GetTasks(client, media));
        }

        private List<Task> GetTasks(
                HttpClient client,
                IEnumerable<RemoteMedia> media)
        {
            // ToList starts every download at once, with no limit on how many run together.
            return media
                .Select(async exhibit =>
                {
                    Interlocked.Increment(ref _attempted);

                    var fileName = Path.GetFileName(exhibit.Key + '.' + exhibit.Type);

                    var filePath = Path.Combine(_outputFolder, fileName);

                    // Each failure is caught per item, so a failed download is counted and logged
                    // without faulting Task.WhenAll or stopping the others.
                    try
                    {
                        var ancestryUrl = kUrlPrefix + exhibit.Key;
                        // The URL is the fixed prefix followed by the key alone; the type only
                        // names the local file.
                        byte[] imageBytes = await client.GetByteArrayAsync(ancestryUrl);

                        File.WriteAllBytes(filePath, imageBytes);

                        Interlocked.Increment(ref _downloaded);

                        _textWriter.WriteLine($"Downloaded {filePath}");
                    }
                    catch (HttpRequestException ex)
                    {
                        Interlocked.Increment(ref _failed);

                        _textWriter.WriteLine($"Error downloading {fileName}: {ex.Message}");
                    }
                    catch (Exception ex)
                    {
                        Interlocked.Increment(ref _failed);

                        _textWriter.WriteLine(
                                $"An unexpected error occurred while downloading {fileName}: {ex.Message}");

                    }
                })
                .ToList();
        }

        private void WriteSummary()
        {
            _textWriter.WriteLine();

            // Each label is left-aligned in 11 characters so the counts line up, e.g. "Skipped:"
            // gets three padding spaces before the separating space and the count.
            _textWriter.WriteLine($"{"Candidates:", -11} {_candidates}");
            _textWriter.WriteLine($"{"Skipped:", -11} {_skipped}");
            _textWriter.WriteLine($"{"Attempted:", -11} {_attempted}");
            _textWriter.WriteLine($"{"Downloaded:", -11} {_downloaded}");
            _textWriter.WriteLine($"{"Failed:", -11} {_failed}");
        }
    }
}
