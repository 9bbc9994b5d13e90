/*
 * Builds the whole output site on a background worker. The constructor prepares shared state
 * before any work starts: it copies the caller's properties context, loads the theme, marks each
 * person as included or limited, and fills the OutputContext with data items, map links, layouts,
 * anchors and page sets. Run passes this object to a progress form's ShowAndStart. DoWork then
 * runs a fixed sequence of steps that write scripts, the redirect page, theme and CSS files, user
 * pages, indexes, person and source pages, page items, a gendex file and a sitemap.
 * RunWorkerCompleted logs missing sentences, raises WorkCompleted and resets the database
 * criteria.
 */
using GedSite.Mapping;
using GedSite.ScriptLibrary;
using GedSite.UserItems;
using GedSite.Variables;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;
using CalnoVia.Xml;
using System.ComponentModel;
using System.Reflection;
using System.Xml;


namespace GedSite
{
    /// <summary>
    /// Run hands this object to FormProgress.ShowAndStart; DoWork receives the BackgroundWorker as
    /// its sender, and RunWorkerCompleted receives the worker's completion arguments.
    /// </summary>
    internal sealed class SiteMakerAsync : IFormProgressTask, IDisposable
    {
        private readonly Control _owner;
        private readonly OutputContext _outputContext;
        private readonly PropertiesContext _pc;
        private readonly GedSiteTheme _siteTheme;
        private FormProgress progressForm;
        /// <summary>
        /// Captured in DoWork so that RunSubTask can pass the same worker and event arguments to
        /// every step.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        private DoWorkEventArgs doWorkEventArgs;
        /// <summary>
        /// Created by CopyThemeFiles and reused by MakeSiteCssFile, so the CSS step depends on the
        /// theme step having run first in DoWork.
        /// </summary>
        private StyleMakerAsync _styleMaker;
        private bool _disposedValue;

        public event RunWorkerCompletedEventHandler WorkCompleted;

        private string _richTextClasses;

        private static readonly ILogger log = LogManager.GetLogger(MethodInfo.GetCurrentMethod());

        public SiteMakerAsync(Control owner, PropertiesContext callersPropertiesContext, bool makeUserPages)
        {
            log.Info("Initializing background task");
            // Criteria are also reset at the start of DoWork and again in RunWorkerCompleted.
            Database.ResetCriteria();

            _owner = owner;
            // The build works on a shallow copy of the caller's context whose File is replaced by
            // its Clone() result, so settings are read from this object's own File reference and
            // not the caller's.
            _pc = callersPropertiesContext.ShallowCopy();
            _pc.File = _pc.File.Clone();

            this.SetNameSuffixDelimiter();
            _siteTheme = new GedSiteTheme(_pc);
            _siteTheme.Load(false);

            UserItemFactory.GetFactory().Reset();

            _outputContext = new OutputContext(_pc) { MakeUserPages = makeUserPages };

            // With application properties loaded, the full criteria filter applies; otherwise the
            // overload that keeps at most ten people is used.
            if (ApplicationInformation.PropertiesLoaded)
            {
                this.FilterPeople();
            }
            else
            {
                this.FilterPeople(false);
            }

            // Must follow filtering, because SetParticipantLabels only labels the tags of people
            // already marked Included.
            SetParticipantLabels();

            _outputContext.DataItems = this.GetDataItems();
            _outputContext.MapLinks = new PlaceLinks(_outputContext);
            _outputContext.Layouts = new Layouts(_pc);

            // Anchors from the enabled user pages are collected into _outputContext.Anchors before
            // PageSets is constructed.
            this.FindAnchors();

            _outputContext.PageSets = new PageSets(_outputContext, _pc, _outputContext.Layouts);

            this.SetSourceTextHandler(owner as FormMain);
        }

        private void SetNameSuffixDelimiter()
        {
            // The value "comma-space" gives ", " and any other or missing value gives " ". The
            // delimiter is static on TagName, so it applies to all later name formatting in the
            // process.
            TagName.DelimiterForSuffix = _pc.File.GetValueString("names.suffix-delimiter") == "comma-space" ? ", " : " ";
        }

        public string RichTextClasses
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _richTextClasses; }
            internal set { _richTextClasses = value; }
        }

        public object GetProgressForm { get { return progressForm; } }

        private void FindAnchors()
        {
            var parentElement = _pc.File.GetValueElement(_pc.ParentElement, "user-items.user-items");
            foreach (UserItemPage userPage in this.GetUserItemPages(parentElement))
            {
                userPage.AddAnchors(_outputContext.Anchors, null);
            }
        }

        private Dictionary<string, string> GetDataItems()
        {
            var items = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var parentElement = _pc.File.GetValueElement(_pc.ParentElement, "user-items.user-items");
            // In XPath, "//p" selects every p element in the document, so data items are gathered
            // from the whole settings document and not only below parentElement. Only enabled
            // elements whose k attribute is exactly "item-data" are kept.
            var nodes = parentElement.GetNodeList($"//p");
            foreach (XmlElement node in nodes)
            {
                if (node.GetAttribute("k").Equals("item-data"))
                {
                    if (_pc.File.GetValueBoolean(node, "item.enabled", false))
                    {
                        var title = _pc.File.GetValueString(node, "item.title");
                        var text = _pc.File.GetValueString(node, "item.text-only");

                        // Titles are compared ignoring case; when two enabled data items share a
                        // title, such as "Notes" and "notes", the first one is kept.
                        if (!items.ContainsKey(title))
                        {
                            items.Add(title, text);
                        }
                    }
                }
            }
            return items;
        }

        private static void SetParticipantLabels()
        {
            foreach (var person in Database.People)
            {
                if(person.Included == PersonIncluded.Included)
                {
                    foreach (var tag in person.Tags)
                    {
                        tag.Participants.SetLabels(tag);
                    }
                }
            }
        }

        private void SetSourceTextHandler(FormMain formMain)
        {
            if (formMain.TmgSourceTextHandler != null)
            {
                formMain.TmgSourceTextHandler.Dispatcher = ParserFactory.GetDispatcher(_outputContext, ParserContext.TagText, Database.SourceApplication);
            }
        }

        public void Run()
        {
            // The form gets a localized cancel caption and allows cancellation; RunSubTask and the
            // individual steps read that request through CancellationPending.
            this.progressForm = new FormProgress(_owner, _pc.GetName("ui.button-cancel"))
            {
                TaskDescription = @"making site",
                Title = ApplicationInformation.ApplicationName +
                    " " + _pc.GetName("ui.make-site-progress-title"),
                AllowCancel = true,
            };
            this.progressForm.ShowAndStart(this);
        }

        public void DoWork(object sender, DoWorkEventArgs e)
        {
            this.backgroundWorker = sender as BackgroundWorker;
            this.doWorkEventArgs = e;

            // These first four steps run unconditionally. The RunSubTask steps that follow are
            // skipped once cancellation is pending, and their order matters: CopyThemeFiles
            // creates the _styleMaker that MakeSiteCssFile uses.
            Database.ResetCriteria();
            this.SetBuilderInformation();
            this.CopyScriptFiles();
            this.MakeRedirectPage();
            this.RunSubTask(CopyThemeFiles);
            this.RunSubTask(CopyInputFolderContent);
            this.RunSubTask(MakeSiteCssFile);
            this.RunSubTask(MakeUserPages);
            this.RunSubTask(MakeNameIndex);
            this.RunSubTask(MakeCustomIndexes);
            this.RunSubTask(MakePersonPages);
            this.RunSubTask(MakeSourcePages);
            this.RunSubTask(MakePageItems);
            this.RunSubTask(MakeGendexFile);
            this.RunSubTask(MakeSiteMap);

            // Clears the last step message when the sequence finishes or is skipped through.
            this.progressForm.Message = string.Empty;
        }

        private delegate void SubTask(BackgroundWorker worker, DoWorkEventArgs e);

        /// <summary>
        /// Cancellation is checked only before a step starts. A step that is already running must
        /// check it itself, as MakeCustomIndexes and the source page renderer do.
        /// </summary>
        private void RunSubTask(SubTask subTask)
        {
            if (!this.backgroundWorker.CancellationPending)
            {
                subTask(this.backgroundWorker, this.doWorkEventArgs);
            }
        }

        private void SetBuilderInformation()
        {
            // Build information is stored on the output context before any page is written.
            var builderInformation = new BuildInformation(_outputContext);
            _outputContext.BuildInformation = builderInformation.Information;
        }

        private void CopyScriptFiles()
        {
            var outputFolder = _pc.Paths.OutputFolder(GedSitePaths.JavascriptFolderName);
            // Files from every "Javascript" subfolder go into one output folder under their own
            // file names, so a later folder's file overwrites an earlier one with the same name.
            foreach (string inputFolder in _pc.FolderSet.GetSubFolders("Javascript", false))
            {
                foreach (string inputFile in Directory.EnumerateFiles(inputFolder))
                {
                    // The timestamp is read before the output is written, so it reflects the
                    // source file.
                    DateTime dateTime = File.GetLastWriteTimeUtc(inputFile);

                    string sourceText = File.ReadAllText(inputFile);

                    var content = new HtmlBuilder();
                    // Each script passes through the mixer, which writes the emitted text into
                    // content and reports whether the file is an asset generator.
                    bool isAssetGenerator = _outputContext.Mixer.EmitContent(content, sourceText, inputFile);

                    var outputFile = Path.Combine(outputFolder, Path.GetFileName(inputFile));
                    File.WriteAllText(outputFile, content.ToString());

                    // Ordinary scripts keep the source file's UTC write time; generator output
                    // keeps the time of this write.
                    if (!isAssetGenerator)
                    {
                        File.SetLastWriteTimeUtc(outputFile, dateTime);
                    }
                }
            }
        }

        /// <summary>
        /// Every person is first reset to Included. Living people are then excluded when
        /// "people.exclude-living" is set, and the criteria filter is evaluated only on those still
        /// included. PersonCount counts those left. Limited is set independently of inclusion, so a
        /// living person who is excluded is still marked Limited when "people.limit-details" is on.
        /// </summary>
        private void FilterPeople()
        {
            var personFilter = this.GetPersonFilter();
            bool excludeLivingPeople = _pc.File.GetValueBoolean("people.exclude-living", false);
            bool limitDetailsForLivingPeople = _pc.File.GetValueBoolean("people.limit-details", false);

            foreach (var person in Database.People)
            {
                person.Included = PersonIncluded.Included;
                if (excludeLivingPeople && person.Living)
                {
                    person.Included = PersonIncluded.Excluded;
                }

                if (person.Included == PersonIncluded.Included)
                {
                    if (!personFilter.Evaluate(person))
                    {
                        person.Included = PersonIncluded.Excluded;
                    }
                }

                if (person.Included == PersonIncluded.Included)
                {
                    _outputContext.PersonCount++;
                }

                person.Limited = (person.Living && limitDetailsForLivingPeople) ? PersonLimited.Limited : PersonLimited.Normal;
            }
        }

        private CriteriaTerm GetPersonFilter()
        {
            var criteriaTreeElement = _pc.File.GetValueElement(_pc.ParentElement, "criteria-tree");
            return CriteriaTree.GetFilter(_pc, criteriaTreeElement);
        }

        /// <summary>
        /// No criteria filter is applied here, and Included is not reset first, so each person's
        /// existing value carries in. Among the people still included, the first ten in
        /// Database.People order remain included and the rest are excluded. For example, 25
        /// included people leave the first 10 included and PersonCount at 10.
        /// </summary>
        private void FilterPeople(bool v)
        {
            bool excludeLivingPeople = _pc.File.GetValueBoolean("people.exclude-living", false);
            bool limitDetailsForLivingPeople = _pc.File.GetValueBoolean("people.limit-details", false);

            int maxCount = 0;

            foreach (var person in Database.People)
            {
                if (excludeLivingPeople && person.Living)
                {
                    person.Included = PersonIncluded.Excluded;
                }

                if (person.Included == PersonIncluded.Included)
                {
                    // The post-increment compares the old count, so counts 0 through 9 pass, which
                    // keeps exactly ten people.
                    person.Included = (maxCount++ < 10) ? PersonIncluded.Included : PersonIncluded.Excluded;
                }

                if (person.Included == PersonIncluded.Included)
                {
                    _outputContext.PersonCount++;
                }

                person.Limited = (person.Living && limitDetailsForLivingPeople) ? PersonLimited.Limited : PersonLimited.Normal;
            }
        }

        private void MakeRedirectPage()
        {
            var inputFile = _pc.FolderSet.GetFilePath(@"Templates\main-redirect-template.htm");
            var outputFile = _pc.Paths.OutputFile(@"index.htm");
            // Any existing index.htm in the output folder is overwritten.
            File.Copy(inputFile, outputFile, true);
        }

        private void CopyThemeFiles(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // RichTextClasses must already be set on this object for it to reach the style maker.
            _styleMaker = new StyleMakerAsync(_owner, _pc, _outputContext.Layouts, _siteTheme) { RichTextClasses = this.RichTextClasses };
            _styleMaker.CopyThemeFiles(worker);
            // The flag is set after the copy, so the later DoWork call in MakeSiteCssFile runs
            // with OnlyMakeStyles set to true.
            _styleMaker.OnlyMakeStyles = true;
        }

        private void MakeSiteCssFile(BackgroundWorker worker, DoWorkEventArgs e)
        {
            this.progressForm.Message = _pc.GetName("ui.making-css");
            _styleMaker.DoWork(worker, e);
        }

        private void CopyInputFolderContent(BackgroundWorker worker, DoWorkEventArgs e)
        {
            this.progressForm.Message = _pc.GetName("ui.copying-input-folder-contents");

            var copier = new UserContentCopierAsync(_pc);
            copier.DoWork(worker, e);
        }

        private void MakeUserPages(BackgroundWorker worker, DoWorkEventArgs e)
        {
            this.progressForm.Message = _pc.GetName("ui.making-user-pages");

            var userPagesMaker = new UserPagesMakerAsync(_outputContext);
            userPagesMaker.DoWork(worker, e);
        }

        private List<UserItemPage> GetUserItemPages(XmlElement parentElement)
        {
            List<UserItemPage> userPages = new List<UserItemPage>();
            var factory = UserItemFactory.GetFactory();
            this.GetUserItemPages(userPages, factory, parentElement);
            return userPages;
        }

        private void GetUserItemPages(List<UserItemPage> userPages, UserItemFactory factory, XmlElement parentElement)
        {
            // This relative path matches only the direct p children of parentElement whose k
            // attribute is "item-page".
            var nodes = parentElement.GetNodeList($"p[@k='item-page']");
            foreach (XmlElement node in nodes)
            {
                if (_pc.File.GetValueBoolean(node, "item.enabled", false))
                {
                    var userItem = factory.Create(_outputContext, _pc, node) as UserItemPage;
                    userPages.Add(userItem);

                    // Depth-first: each enabled page is followed by its enabled descendants. The
                    // children of a disabled page are skipped along with it.
                    GetUserItemPages(userPages, factory, node);
                }
            }
        }

        private void MakeNameIndex(BackgroundWorker worker, DoWorkEventArgs e)
        {
            var nameIndexOptions = new NameIndexOptions(_pc, _pc.File.DocumentElement,
                GedSitePaths.NameIndexFolderName, string.Empty);

            var maker = new NameIndexMakerAsync(_outputContext, nameIndexOptions);
            maker.DoWork(worker, e);
        }

        private void MakeCustomIndexes(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Custom indexes are searched from the document element, and each one writes its own
            // page.
            foreach (UserItemCustomIndex customIndex in this.GetCustomIndexItems(_pc.File.DocumentElement))
            {
                var msg = _pc.GetName("ui.making-generic-item");
                var itemName = _pc.GetName(customIndex.ItemKey);
                progressForm.Message = string.Format(msg, itemName, customIndex.GetTitle());

                customIndex.MakePage(worker, e);
                // Cancellation is checked after each index, so the index in progress finishes
                // before the loop stops and e.Cancel is set.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private List<UserItemCustomIndex> GetCustomIndexItems(XmlElement parentElement)
        {
            List<UserItemCustomIndex> customPages = new List<UserItemCustomIndex>();
            var factory = UserItemFactory.GetFactory();

            // As in GetDataItems, "//p" covers every p element in the document.
            var nodes = parentElement.GetNodeList($"//p");
            foreach (XmlElement node in nodes)
            {
                if (node.GetAttribute("k") == "item-custom-index")
                {
                    if (_pc.File.GetValueBoolean(node, "item.enabled", false))
                    {
                        // Factory results that are not UserItemCustomIndex are dropped.
                        if (factory.Create(_outputContext, _pc, node) is UserItemCustomIndex customIndex)
                        {
                            customPages.Add(customIndex);
                        }
                    }
                }
            }

            return customPages;
        }

        private void MakePersonPages(BackgroundWorker worker, DoWorkEventArgs e)
        {
            progressForm.Message = _pc.GetName("ui.making-person-pages");

            var personPageMaker = new PersonPageMakerAsync(_outputContext);
            personPageMaker.DoWork(worker, e);
        }

        private void MakeSiteMap(BackgroundWorker worker, DoWorkEventArgs e)
        {
            var siteUrl = _pc.File.GetValueString("publish.base-url");
            bool createSiteMap = _pc.File.GetValueBoolean("publish.create-sitemap", false);
            // The sitemap is written only when a base URL is set and "publish.create-sitemap" is
            // true.
            if (siteUrl.Length == 0 || !createSiteMap)
            {
                return;
            }

            log.Info(@"Making sitemap.xml");

            var generator = new SiteMapGenerator(_pc.Paths.OutputFolder(), siteUrl);
            generator.Generate(_pc.Paths.OutputFile(@"sitemap.xml"));

            log.Info(@"Done making sitemap.xml");
        }

        private void MakeSourcePages(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Source pages are made only when sources are shown and at least one source is
            // referenced.
            if (_outputContext.ShowSources && _outputContext.SourceReferences.Count > 0)
            {
                this.progressForm.Message = _pc.GetName("ui.making-source-pages");

                var sourcePageMaker = new SourcePageMakerAsync(_outputContext);
                sourcePageMaker.DoWork(worker, e);
            }
        }

        private void MakePageItems(BackgroundWorker worker, DoWorkEventArgs e)
        {
            this.progressForm.Message = _pc.GetName("ui.making-page-items");

            var userPageMaker = new PageItemMakerAsync(_outputContext, this.progressForm);
            userPageMaker.DoWork(worker, e);
        }

        private void MakeGendexFile(BackgroundWorker worker, DoWorkEventArgs e)
        {
            var includeGendexFile = _pc.File.GetValueBoolean("gendex.gendex", false);
            if (includeGendexFile)
            {
                this.progressForm.Message = _pc.GetName("ui.making-gendex-file");

                var gendex = new Gendex(_outputContext);
                // The gendex file is written as gendex.txt inside the user pages folder.
                gendex.CreateGendexFile(_pc.Paths.OutputFile(GedSitePaths.UserPagesFolderName, "gendex.txt"));
            }
        }

        public void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after the worker finishes, including after a cancellation. It logs missing
            // sentences first, then notifies WorkCompleted subscribers, then resets criteria.
            _outputContext.LogMissingSentences();
            this.WorkCompleted?.Invoke(this, e);
            Database.ResetCriteria();
        }

        #region IDisposable

        /// <summary>
        /// After the first call, later calls do nothing. The progress form and the style maker are
        /// disposed only when disposing is true; either may still be null if Run or CopyThemeFiles
        /// never ran.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    this.progressForm?.Dispose();
                    _styleMaker?.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisposable
    }
}
