/*
 * Publishes a locally generated site to a remote server over FTP, running on a background worker
 * behind a progress form. DoWork loads the upload status document and counts the steps, sorting
 * the output subfolders into archive and plain lists. It then zips the archive folders, logs in,
 * uploads the archives and the plain folders, removes remote group folders that no longer exist
 * locally, and saves a rebuilt status document. Each archive lands in a fixed FTP folder, and an
 * HTTP request then asks the host to unpack it into its target folder. Progress is a shared step
 * counter that files, archives and folders advance. Failures are raised as PublishException,
 * reported, then rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using Chilkat;
using CalnoVia.FTP;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Windows;

namespace GedSite.Publish
{
    /// <summary>
    /// This class contains the control logic for the Publish process. The PublishAsync object
    /// publishes the folder specified in the propertiesContext.
    /// </summary>
    internal sealed class PublishAsync : IFormProgressTask, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Reads every setting needed before any work starts. Compressed mode is chosen only when
        /// the upload method equals "compressed" exactly. Archives are written into the folder that
        /// holds the settings file.
        /// </summary>
        public PublishAsync(Control owner, PropertiesContext propertiesContext)
        {
            _owner = owner;
            _pc = propertiesContext;
            _archiveFolders = [];
            _otherFolders = [];
            _archiveRecords = [];
            string gedSiteFilePath = propertiesContext.File.FilePath;

            _localArchiveFolderPath = Path.GetDirectoryName(gedSiteFilePath);
            localFolderPath = propertiesContext.Paths.OutputFolder();
            _remoteFolderPath = kBaseHtmlFolder + propertiesContext.File.GetValueString("publish.subfolder").Wrap("/");
            _useArchives = propertiesContext.File.GetValueString("publish.upload-method") == "compressed";
            // The suffix is built from the day of the month, hour, minute and second. For example,
            // day 7 at 14:05:09 gives "-07140509", so the first archive is named
            // "001-07140509.zip".
            _archiveSuffix = $"-{DateTime.Now:ddHHmmss}";

            SetStatusFilePath(gedSiteFilePath);
        }
        #endregion

        #region Exposed Events

        /// <summary>
        /// Raised from RunWorkerCompleted so the owner receives the worker's result, including any
        /// exception rethrown by DoWork.
        /// </summary>
        public event RunWorkerCompletedEventHandler WorkCompleted;

        #endregion

        #region Public Functions

        /// <summary>
        /// Run the publishing process.
        /// </summary>
        public void Run()
        {
            // ShowAndStart receives this object as its task. DoWork casts its sender to a
            // BackgroundWorker, so the form is expected to drive it as a worker's DoWork handler.
            _progressForm = new FormProgress(_owner, _pc.GetName("ui.button-cancel"))
            {
                TaskDescription = "publishing site",
                Title = ApplicationInformation.ApplicationName + " " + _pc.GetName("ui.publish-progress-title"),
            };

            _progressForm.ShowAndStart(this);
        }

        #endregion

        #region IFormProgressTask Members

        public object GetProgressForm => _progressForm;

        /// <summary>
        /// Main publishing operation
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e)
        {
            // Must be set before any StepCompleted call, because that method reports progress
            // through this worker.
            _worker = sender as BackgroundWorker;
            _statusDocument = new PublishStatus();

            // Loaded first so that UploadOtherFolder can look up each file's recorded status and
            // skip files that are up to date.
            _statusDocument.Load(statusFilePath, localFolderPath);

            _worker.ReportProgress(0);
            // The step total has to be known before any step completes, because StepCompleted
            // divides by it.
            CreateSubFolderLists();

            log.Info("{0} steps", _totalSteps.ToString("N0"));
            // Archives are built before logging in, so zipping needs no connection. Each zipped
            // file advances progress.
            CreateArchives();

            try
            {
                if (Login(false))
                {
                    // The order matters. The base folder must exist before anything is uploaded
                    // into it, and the orphan check runs last, against the finished remote tree.
                    CreateBaseFolder();
                    UploadArchives();
                    UploadOtherFolders();
                    RemoveOrphanGroupFolders();

                    // Replaces the incrementally updated document with one rebuilt from the files
                    // now on disk, and that rebuilt document is what gets saved.
                    RefreshStatusDocument();

                    _statusDocument.Save();
                }
                else
                {
                    // A failed login is turned into a PublishException so the same catch block
                    // reports it.
                    throw new PublishException(GetMessageByCode("ui.publish-unable-to-login"));
                }
            }
            catch (PublishException x)
            {
                ShowMessageByCode("ui.publish-error-publishing-site", x.Message);
                // Rethrowing hands the error to RunWorkerCompleted. Because of this, the
                // completion message below appears only on success.
                throw;
            }
            finally
            {
                // Login creates the FTP object before it attempts to connect, so logout and the
                // log file also happen after a failed login.
                if (_ftp != null)
                {
                    _ftp.Logout();

                    WriteLog();
                }
            }

            // Reports completed steps against the counted total, each formatted with thousands
            // separators.
            ShowMessageByCode("ui.publish-completed-publish-steps", _stepsComplete.ToString("N0"), _totalSteps.ToString("N0"));
        }

        public void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            WorkCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Only stored and returned; nothing in this class reads it.
        /// </summary>
        public string ProgressTitle
        {
            [DebuggerStepThrough]
            get => _progressTitle;
            set => _progressTitle = value;
        }

        #endregion Public Functions

        #region Private Functions

        #region Archives

        /// <summary>
        /// Only the bare file name is used as the entry name, so every archive is flat.
        /// </summary>
        private static void AddToArchive(ZipArchive archive, string inputFilePath, string archiveRelativePath)
        {
            archive.CreateEntryFromFile(inputFilePath, archiveRelativePath);
        }

        /// <summary>
        /// Zips the top-level files of one folder into a numbered archive in the settings folder;
        /// for example, count 3 gives "003" plus the suffix plus ".zip". Any file left at that path
        /// is deleted first. The record is added before zipping and names the target folder after
        /// the local folder. Each file zipped counts as one step.
        /// </summary>
        private void CreateArchive(int archiveCount, string folder)
        {
            ShowMessageByCode("ui.publish-creating-archive-file", archiveCount.ToString("N0"));

            string archiveFilePath = $"{_localArchiveFolderPath}\\{archiveCount.ToString("000")}{_archiveSuffix}.zip";

            if (File.Exists(archiveFilePath))
            {
                File.Delete(archiveFilePath);
            }

            ArchiveRecord record = new ArchiveRecord(archiveFilePath, Path.GetFileName(folder), true);
            _archiveRecords.Add(record);

            using (FileStream zipToOpen = new FileStream(archiveFilePath, FileMode.Create))
            {
                // Update mode is used on a freshly created stream; the entries are written out
                // when the archive is disposed.
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Update))
                {
                    DirectoryInfo directory = new DirectoryInfo(folder);

                    foreach (FileInfo fileInfo in directory.EnumerateFiles())
                    {
                        AddToArchive(archive, fileInfo.FullName, fileInfo.Name);
                        StepCompleted();
                    }
                }
            }
        }

        /// <summary>
        /// Archives are numbered from 1, in the order of _archiveFolders.
        /// </summary>
        private void CreateArchives()
        {
            int archiveCount = 0;

            foreach (string folder in _archiveFolders)
            {
                archiveCount++;
                CreateArchive(archiveCount, folder);
            }
        }

        /// <summary>
        /// Sends a GET request to the host's job script naming the user, the uploaded zip under the
        /// FTP base folder, and the target folder under the remote site path. Only a null response
        /// counts as failure. Any returned text, even an error page, is logged and accepted.
        /// </summary>
        private void CreateArchiveJob(Http http, ArchiveRecord archive)
        {
            // The server id and user name are fields filled in by Login, so this method must run
            // after a login.
            string baseUrl = "http://" + fhhServerId + ".familyhistoryhosting.com/ssup/createjob.php?userAccount=" + ftpUserName;

            ShowMessageByCode("ui.publish-creating-archive-job", archive.LocalFile);

            string url = $"{baseUrl}&sourceFile={kBaseFtpFolder}/{Path.GetFileName(archive.LocalFile)}&target={_remoteFolderPath}/{archive.TargetFolder}&emptyTarget=true";

            log.Info("Url=" + url);

            string response = http.QuickGetStr(url);

            if (response == null)
            {
                log.Error(http.LastErrorText);

                throw new PublishException(GetMessageByCode("ui.publish-unable-to-create-server-job", archive.LocalFile));
            }

            log.Info("Response=" + response);
        }

        #endregion

        #region Other

        /// <summary>
        /// A false result from CreateDirectory stops the whole publish.
        /// </summary>
        private void CreateBaseFolder()
        {
            if (!_ftp.CreateDirectory(_remoteFolderPath))
            {
                throw new PublishException(GetMessageByCode("ui.publish-unable-to-set-current-directory", _remoteFolderPath));
            }
        }

        /// <summary>
        /// Counts one step for the output folder plus its top-level count, then, for each non-empty
        /// subfolder, one step plus its recursive count. For example, 5 root files, a "g1" folder
        /// with 10 files and an empty "x" folder give 1+5+1+10 = 17. Empty subfolders join neither
        /// list, so they are never uploaded.
        /// </summary>
        private void CreateSubFolderLists()
        {
            log.Info("Adding 1 step for folder {0}", localFolderPath);
            _totalSteps++; // folder list step

            int fileCount = GetFileFolderCount(localFolderPath, false);

            log.Info("Adding {0} step(s) for files in {1}", fileCount.ToString("N0"), localFolderPath);
            _totalSteps += fileCount; // upload files step

            foreach (string folder in Directory.EnumerateDirectories(localFolderPath))
            {
                fileCount = GetFileFolderCount(folder, true);

                if (fileCount > 0)
                {
                    _totalSteps++; // folder list step

                    log.Info("Adding 1 step for folder {0}", folder);

                    if (IsArchiveFolder(folder))
                    {
                        _archiveFolders.Add(folder);
                    }
                    else
                    {
                        _otherFolders.Add(folder);
                    }

                    log.Info("Adding {0} step(s) for files in {1}", fileCount.ToString("N0"), folder);
                    _totalSteps += fileCount; // upload files step
                }
                else
                {
                    log.Info("Skipping empty folder {0}", folder);
                }
            }
        }

        internal static string GetDomainFolder(string ftpServer, string subFolder)
        {
            int idx = ftpServer.IndexOf('.');

            if (idx >= 0)
            {
                string domain = ftpServer.StartsWith("ftp.") ? $"www{ftpServer.Substring(idx)}" : ftpServer;

                return $"{domain}{(subFolder.IsNullOrEmpty() ? string.Empty : '/' + subFolder)}";
            }

            return string.Empty;
        }

        private static int GetFileFolderCount(string folder, bool includeSubFolders)
        {
            return FileUtility.GetFileFolderCount(new DirectoryInfo(folder), includeSubFolders);
        }

        /// <summary>
        /// Looks up a localized template through the properties context and fills in the arguments
        /// with string.Format.
        /// </summary>
        private string GetMessageByCode(string messageCode, params object[] args)
        {
            string message = _pc.GetName(messageCode);

            return string.Format(message, args);
        }

        /// <summary>
        /// Only compressed mode uses archives. In that mode a folder qualifies if it is named
        /// exactly "up" or is a group folder; the comparison is case-sensitive.
        /// </summary>
        private bool IsArchiveFolder(string folder)
        {
            if (_useArchives)
            {
                string name = Path.GetFileName(folder);

                if (name.Equals("up"))
                {
                    return true;
                }

                return IsGroupFolder(name);
            }

            return false;
        }

        /// <summary>
        /// "g12" qualifies; "g", "G12" and "g1a" do not, provided IsAllDigits accepts only digits.
        /// </summary>
        private static bool IsGroupFolder(string name)
        {
            return name.Length > 1 && name[0] == 'g' && name.Substring(1).IsAllDigits();
        }

        /// <summary>
        /// When reconnecting, a session that is still connected is logged out first. Credentials
        /// are read again on every call, and the user name and server id are kept in fields for
        /// CreateArchiveJob. A single FTP object is created once and reused.
        /// </summary>
        private bool Login(bool reconnect)
        {
            if (reconnect)
            {
                log.Info("Reconnecting to server");

                if (_ftp?.IsConnected ?? false)
                {
                    _ftp.Logout();
                }
            }

            string ftpServer = _pc.File.GetValueString("publish.ftp-server");
            ftpUserName = _pc.File.GetValueString("publish.ftp-user");
            string ftpPassword = _pc.File.GetValueString("publish.ftp-password");

            fhhServerId = _pc.File.GetValueString("publish.fhh-server-id");

            ShowMessageByCode("ui.publish-logging-in", ftpServer, ftpUserName);

            _ftp ??= new ChilkatFtp();

            return _ftp.Login(ftpServer, ftpUserName, ftpPassword);
        }

        /// <summary>
        /// Starts from a new document loaded with the extra true flag, then adds a record for every
        /// file under each non-archive subfolder, recursively. Files directly in the output folder
        /// and files in archive folders are not added by this loop.
        /// </summary>
        private void RefreshStatusDocument()
        {
            PublishStatus newDocument = new PublishStatus();

            newDocument.Load(statusFilePath, localFolderPath, true);

            foreach (string folder in Directory.EnumerateDirectories(localFolderPath))
            {
                if (!IsArchiveFolder(folder))
                {
                    AddStatusEntries(newDocument, folder);
                }
            }

            _statusDocument = newDocument;
        }

        /// <summary>
        /// Adds a record for each file in this folder, then recurses depth-first into every
        /// subfolder.
        /// </summary>
        private static void AddStatusEntries(PublishStatus statusDocument, string localFolderPath)
        {
            var directory = new DirectoryInfo(localFolderPath);

            foreach (var fileInfo in directory.EnumerateFiles())
            {
                statusDocument.AddFileStatusRecord(fileInfo.FullName);
            }

            foreach (var folder in Directory.EnumerateDirectories(localFolderPath))
            {
                AddStatusEntries(statusDocument, folder);
            }
        }

        /// <summary>
        /// Deletes remote files that have no local file of the same name, matched
        /// case-insensitively. Directories and names starting with a dot are left alone. RemoveFile
        /// is given a bare name, so the FTP session's current directory must be the folder this
        /// listing came from.
        /// </summary>
        private void RemoveOrphanFiles(string localFolderPath, List<FtpItem> remoteItems)
        {
            ShowMessageByCode("ui.publish-checking-for-unused-files", Path.GetFileName(localFolderPath));

            // build dictionary of local files

            Dictionary<string, string> localFiles = GetDictionaryOfLocalFiles(localFolderPath);

            // iterate remote folder

            foreach (var remoteItem in remoteItems)
            {
                if (remoteItem.Type == FtpItem.ItemType.File &&
                    remoteItem.Name[0] != '.' &&
                    !localFiles.TryGetValue(remoteItem.Name, out _))
                {
                    ShowMessageByCode("ui.publish-removing-unused-file", remoteItem.Name);

                    if (!_ftp.RemoveFile(remoteItem.Name))
                    {
                        throw new PublishException(GetMessageByCode("ui.publish-unable-to-remove-remote-file", remoteItem.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every remote group folder under the site path that has no local folder of the
        /// same name. Any other remote directory is left in place.
        /// </summary>
        private void RemoveOrphanGroupFolders()
        {
            if (!_ftp.SetCurrentDirectory(_remoteFolderPath))
            {
                throw new PublishException(GetMessageByCode("ui.publish-unable-to-set-current-directory", _remoteFolderPath));
            }

            List<FtpItem> remoteItems = _ftp.DirectoryContents();

            foreach (FtpItem remoteItem in remoteItems)
            {
                if (remoteItem.Type == FtpItem.ItemType.Directory &&
                    IsGroupFolder(remoteItem.Name) &&
                    !Directory.Exists(Path.Combine(localFolderPath, remoteItem.Name)))
                {
                    string remoteFolder = _remoteFolderPath + "/" + remoteItem.Name;

                    if (!_ftp.RemoveDirectory(remoteFolder))
                    {
                        throw new PublishException(GetMessageByCode("ui.publish-unable-to-remove-remote-directory", remoteFolder));
                    }
                }
            }
        }

        /// <summary>
        /// The percentage is truncated; for example, 5 of 17 steps gives 29. It is reported only
        /// when it changes, which limits updates to at most about 101.
        /// </summary>
        private void StepCompleted()
        {
            _stepsComplete++;

            int progress = (int)((double)_stepsComplete / (double)_totalSteps * 100.0);

            if (progress != _lastProgress)
            {
                _worker.ReportProgress(progress);
                _lastProgress = progress;
            }
        }

        #endregion

        #region Upload

        /// <summary>
        /// Makes up to three attempts. After each failure except the last, it reconnects and
        /// re-enters the remote folder, because a fresh session may not start in that folder.
        /// Returns false once every attempt has failed.
        /// </summary>
        private bool UploadFile(string localFilePath, string remoteFileName, string remoteFolder)
        {
            const int MaxAttemptCount = 3;

            for (int i = 1; i <= MaxAttemptCount; i++)
            {
                if (_ftp.PutFile(localFilePath, remoteFileName))
                {
                    if (i > 1)
                    {
                        log.Info("Upload attempt #{0} succeeded", i.ToString());
                    }

                    return true;
                }

                log.Warn("Upload attempt #{0} failed", i.ToString());

                if (i < MaxAttemptCount)
                {
                    Login(true);
                    _ftp.SetCurrentDirectory(remoteFolder);

                    ShowMessageByCode("ui.publish-uploading-file", remoteFileName);
                }
            }

            log.Error("Unable to upload '{0}', maximum retries reached", localFilePath);

            return false;
        }

        /// <summary>
        /// For each archive it enters the FTP base folder, uploads the zip, deletes the local copy,
        /// makes the target folder, then requests the unpack job. That is one step per archive. Any
        /// failure stops the loop, but archives already handled stay published.
        /// </summary>
        private void UploadArchives()
        {
            // One Http component is unlocked once and reused for every job request.
            Http http = new Http();

            http.UnlockComponent("CHILKAT-UNLOCK-CODE");

            foreach (var archive in _archiveRecords)
            {
                ShowMessageByCode("ui.publish-uploading-file", archive.LocalFile);

                if (!_ftp.SetCurrentDirectory(kBaseFtpFolder))
                {
                    throw new PublishException(GetMessageByCode("ui.publish-unable-to-set-current-directory", kBaseFtpFolder));
                }

                string fileName = Path.GetFileName(archive.LocalFile);

                if (!UploadFile(archive.LocalFile, fileName, kBaseFtpFolder))
                {
                    throw new PublishException(GetMessageByCode("ui.publish-unable-to-upload-file", archive.LocalFile));
                }

                // The local zip is removed as soon as its upload succeeds, before the job is
                // requested.
                File.Delete(archive.LocalFile);

                string browseFolder = _remoteFolderPath + "/" + archive.TargetFolder;

                if (!_ftp.CreateDirectory(browseFolder))
                {
                    throw new PublishException(GetMessageByCode("ui.publish-unable-to-set-current-directory", browseFolder));
                }

                CreateArchiveJob(http, archive);
                StepCompleted();
            }
        }

        /// <summary>
        /// Counts one step for the folder, creates it remotely and lists it, then uploads the files
        /// that need sending. It then removes remote orphans and, when asked, recurses into the
        /// subfolders, joining the parent remote path to each subfolder's name.
        /// </summary>
        private void UploadOtherFolder(string localFolder, string remoteFolder, bool doSubFolders)
        {
            ShowMessageByCode("ui.publish-uploading-folder", localFolder, remoteFolder);
            StepCompleted();

            if (!_ftp.CreateDirectory(remoteFolder))
            {
                throw new PublishException(GetMessageByCode("ui.publish-unable-to-create-remote-directory", remoteFolder));
            }

            // The listing is taken before uploading, so it reflects the server as it was. The same
            // list drives both the skip test and orphan removal.
            List<FtpItem> remoteList = _ftp.DirectoryContents();
            Dictionary<string, FtpItem> remoteDirectory = ToDictionary(remoteList);
            var directory = new DirectoryInfo(localFolder);

            foreach (FileInfo fileInfo in directory.EnumerateFiles())
            {
                // A file is sent if the server lacks it or the status document does not mark it
                // UpToDate. Files already listed remotely and marked UpToDate are skipped.
                if (!remoteDirectory.ContainsKey(fileInfo.Name) ||
                    _statusDocument.GetFileStatusCode(fileInfo.FullName) != PublishStatus.FileStatusCode.UpToDate)
                {
                    ShowMessageByCode("ui.publish-uploading-file", fileInfo.Name);

                    if (!UploadFile(fileInfo.FullName, fileInfo.Name, remoteFolder))
                    {
                        throw new PublishException(GetMessageByCode("ui.publish-unable-to-upload-file", fileInfo.FullName));
                    }

                    // The status record is refreshed only after an upload succeeds.
                    _statusDocument.AddFileStatusRecord(fileInfo.FullName);
                }

                // Skipped files still count as a step, so progress matches the step count.
                StepCompleted();
            }

            // Files uploaded in this pass also exist locally, so the older listing cannot cause
            // them to be removed.
            RemoveOrphanFiles(localFolder, remoteList);

            if (doSubFolders)
            {
                foreach (var info in directory.EnumerateDirectories())
                {
                    UploadOtherFolder(info.FullName, remoteFolder.Wrap("", "/") + info.Name, true);
                }
            }
        }

        private void UploadOtherFolders()
        {
            // The root is uploaded without recursion because its subfolders are handled through
            // the lists. Archive folders reach the server only as archives.
            UploadOtherFolder(localFolderPath, _remoteFolderPath, false);

            foreach (string folder in _otherFolders)
            {
                UploadOtherFolder(folder, _remoteFolderPath.Wrap("", "/") + Path.GetFileName(folder), true);
            }
        }

        #endregion

        #region Conversion

        /// <summary>
        /// Add throws if the listing contains the same name twice.
        /// </summary>
        private static Dictionary<string, FtpItem> ToDictionary(List<FtpItem> list)
        {
            var dictionary = new Dictionary<string, FtpItem>();

            for (int i = 0; i < list.Count; i++)
            {
                dictionary.Add(list[i].Name, list[i]);
            }

            return dictionary;
        }

        #endregion

        /// <summary>
        /// Matching ignores case; the value simply repeats the key, since the dictionary is used
        /// only for lookups.
        /// </summary>
        private static Dictionary<string, string> GetDictionaryOfLocalFiles(string localFolderPath)
        {
            var localFiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            foreach (string path in Directory.EnumerateFiles(localFolderPath))
            {
                string name = Path.GetFileName(path);

                localFiles.Add(name, name);
            }

            return localFiles;
        }

        /// <summary>
        /// The status file sits next to the settings file, with "-files.xml" in place of the
        /// extension; for example, "site.ext" gives "site-files.xml".
        /// </summary>
        private void SetStatusFilePath(string gedSiteFilePath)
        {
            string folderPath = System.IO.Path.GetDirectoryName(gedSiteFilePath);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(gedSiteFilePath) + "-files.xml";

            this.statusFilePath = System.IO.Path.Combine(folderPath, fileName);
        }

        /// <summary>
        /// Every progress message is both logged and shown on the form.
        /// </summary>
        private void ShowMessage(string message, params object[] args)
        {
            string text = string.Format(message, args);

            log.Info(text);

            _progressForm.Message = text;
        }

        private void ShowMessageByCode(string messageCode, params object[] args)
        {
            string template = _pc.GetName(messageCode);

            ShowMessage(template, args);
        }

        /// <summary>
        /// The StreamWriter overwrites the publish log on each run, writing the client log and then
        /// the session log.
        /// </summary>
        private void WriteLog()
        {
            string filePath = Path.Combine(ApplicationInformation.LogsFolderPath, GedSiteConstants.PublishLogFilename);

            // Create an instance of StreamWriter to write text to a file. 
            // The using statement also closes the StreamWriter.

            using (var sw = new StreamWriter(filePath))
            {
                sw.WriteLine("*** Client Log ***");
                sw.Write(_ftp.ClientLog);

                sw.WriteLine("*** Session Log ***");
                sw.Write(_ftp.SessionLog);
            }
        }

        #endregion Private Functions

        #region ArchiveRecord

        /// <summary>
        /// Holds an archive's local zip path and the name of the remote folder it unpacks into.
        /// </summary>
        private sealed class ArchiveRecord
        {
            public ArchiveRecord(string localFile, string targetFolder, bool emptyTarget)
            {
                LocalFile = localFile;
                TargetFolder = targetFolder;
                EmptyTarget = emptyTarget;
            }

            public string LocalFile { get; private set; }
            public string TargetFolder { get; private set; }
            public bool EmptyTarget { get; private set; }
        }

        #endregion

        #region Private Storage

        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        // base parameters
        private readonly Control _owner;
        private readonly PropertiesContext _pc;
        private bool _disposedValue;

        /// <summary>
        /// Archives are uploaded under the FTP base; the site path is built under the HTML base.
        /// </summary>
        private const string kBaseFtpFolder = "/public_ftp";
        private const string kBaseHtmlFolder = "/public_html";

        // download worker parameters
        private readonly List<string> _archiveFolders;
        private readonly List<ArchiveRecord> _archiveRecords;
        private readonly List<string> _otherFolders;
        private readonly bool _useArchives;
        private readonly string _archiveSuffix;
        private readonly string _localArchiveFolderPath;
        /// <summary>
        /// The generated output folder that is published.
        /// </summary>
        private readonly string localFolderPath;
        private readonly string _remoteFolderPath;

        // UI
        private FormProgress _progressForm;

        // background thread
        private BackgroundWorker _worker;

        private PublishStatus _statusDocument;

        private string fhhServerId;
        private string ftpUserName;

        private string statusFilePath;

        // Control FTP
        private ChilkatFtp _ftp;

        // progress counter
        private int _totalSteps;
        private int _stepsComplete;
        private int _lastProgress; // [0..100]

        private string _progressTitle;

        #endregion Private Storage

        #region IDisposable Support

        /// <summary>
        /// Disposes the progress form once; later calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _progressForm?.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Support
    }

    #region PublishException

    /// <summary>
    /// Signals a failed remote or setup step. DoWork catches it to show the message and then
    /// rethrows it.
    /// </summary>
    public class PublishException : Exception
    {
        public PublishException()
        {
        }

        public PublishException(string message) : base(message)
        {
        }

        public PublishException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    #endregion PublishException
}
