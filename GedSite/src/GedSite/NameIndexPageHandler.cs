/*
 * Writes the name index pages, driven by a pager. CollectionStart keeps the pager. For each page,
 * PageStart builds a Page and opens the outer list, RenderItem writes one list item per name, and
 * PageEnd closes the open lists, renders the page and writes it to disk. When an item's group key
 * differs from the last one, the StringChange event calls RenderSurname. That method closes the
 * previous surname's nested list, registers the surname with the SurnameIndexPageHandler to get an
 * anchor id, and opens a new nested list. Markup builds up in the shared _html builder from
 * PageStart to PageEnd, and _listIsOpen records whether a nested surname list is waiting to be
 * closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Forms;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;
using GedSite.Scripting;
using GedSite.ScriptLibrary;
using GedSite.UserItems;

namespace GedSite
{
    internal sealed class NameIndexPageHandler : IPagedItemHandler<NameIndexEntry>
    {
        /// <summary>
        /// The page number fills the placeholder, so page 3 becomes "ni3.htm". Page files,
        /// prev/next links and person reference URLs all use this pattern.
        /// </summary>
        public const string kPageFileNameFormat = "ni{0}.htm";

        private static readonly ILogger log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod());

        private readonly OutputContext _oc;
        private readonly PropertiesContext _pc;
        private readonly bool _addReferences;

        private readonly PersonReferenceSource _referenceSource;
        private readonly BackgroundWorker _worker;
        private readonly FormProgress _progressForm;
        private readonly HtmlBuilder _html;
        private readonly StringChange _surnameChange;
        private readonly SurnameIndexPageHandler _surnameHandler;
        private readonly IPartsFormat _nameFormatter;
        private readonly string _firstPageContent;
        private readonly string _folder;
        private readonly bool _includePrevNext;
        private readonly string _continued;
        private readonly string _makingPageFormat;
        private readonly string _missingSurname;
        private readonly string _nextTitle;
        private readonly string _outputFolderPath;
        private readonly string _missingGiven;
        private readonly string _pageTitle;
        private readonly string _prevTitle;

        /// <summary>
        /// _page is the page being built and is replaced in each PageStart. _pager is set in
        /// CollectionStart and is read by RenderSurname for the current item.
        /// </summary>
        private Page _page;
        private IPager<NameIndexEntry> _pager;
        /// <summary>
        /// True while a surname's nested list and its list item are open and still need two closing
        /// tags.
        /// </summary>
        private bool _listIsOpen;

        public NameIndexPageHandler(BackgroundWorker worker, FormProgress progressForm, OutputContext outputContext, SurnameIndexPageHandler surnameHandler, NameIndexOptions options)
        {
            _worker = worker;
            _progressForm = progressForm;
            _surnameHandler = surnameHandler;

            _folder = options.Folder;

            _oc = outputContext;
            _pc = outputContext.PropertiesContext;

            _addReferences = options.AddReferences;
            // The source key includes the folder. This keeps references from different name index
            // folders apart. The main index has no item title; its references take the index's page title.
            _referenceSource = _oc.PersonReferences.AddSource("name-index-" + _folder,
                options.Title.Length > 0 ? options.Title : _pc.GetStringsValue("strings-pages.title-name-index"), PersonReferenceSourceType.Custom);
            ItemsPerPage = options.NamesPerIndexPage;
            Reserve = options.NameIndexReserve;
            _firstPageContent = options.FirstNamePageContent;

            _makingPageFormat = _pc.GetName("ui.making-surname-index-page");
            _missingSurname = _pc.GetStringsValue("strings-names.missing-surname");
            _missingGiven = _pc.GetStringsValue("strings-names.missing-given");
            _pageTitle = _pc.GetStringsValue("strings-pages.title-name-index");
            // The prefix is passed through string.Format together with the title in PageStart, so
            // any braces in it are read as format items.
            _pageTitle = options.TitlePrefix + _pageTitle;
            _nextTitle = _pc.GetStringsValue("strings-pages.next-page-caption");
            _prevTitle = _pc.GetStringsValue("strings-pages.prev-page-caption");
            _includePrevNext = _pc.File.GetValueBoolean("pageset-name-index.include-prev-next", false);

            _nameFormatter = new FormatNameWithMissing(_missingSurname, _missingGiven);
            _outputFolderPath = Path.Combine(_pc.Paths.OutputFolder(), _folder);
            // The folder is created here so every later PageEnd write has a target.
            Directory.CreateDirectory(_outputFolderPath);

            _html = new HtmlBuilder();
            // InitializeContinued uses _html as scratch space and clears it. It therefore has to
            // run before any page markup is appended.
            _continued = SurnameIndexPageHandler.InitializeContinued(_pc, _html);
            _surnameChange = new StringChange();
            // RenderItem calls SetValue with each item's group key. A changed value raises
            // Changed, which starts a new surname heading.
            _surnameChange.Changed += new EventHandler<StringChangedEventArgs>(SurnameChange_Change);
        }

        public int ItemsPerPage { get; private set; }
        public int Reserve { get; private set; }

        public void CollectionStart(IPager<NameIndexEntry> pager, IEnumerable<NameIndexEntry> collection)
        {
            _pager = pager;
            log.Info("Started making Name Index pages");
            _worker.ReportProgress(0);
        }

        public void CollectionEnd(IPager<NameIndexEntry> pager, IEnumerable<NameIndexEntry> collection)
        {
            log.Info("Finished making Name Index pages");
            // Together with ReportProgress(0) in CollectionStart, this brackets the per-page
            // progress that PageEnd reports.
            _worker.ReportProgress(100);
        }

        public void PageStart(IPager<NameIndexEntry> pager, IEnumerable<NameIndexEntry> collection,
            int pageNumber, int firstItem, int lastItem)
        {
            _progressForm.Message = string.Format(_makingPageFormat, pageNumber.ToString());
            log.Info("Start of page {0}, items {1} to {2}", pageNumber.ToString(), firstItem.ToString(), lastItem.ToString());
            _page = new Page(_oc)
            {
                PageSet = _oc.PageSets["pageset-name-index"],
                Title = string.Format(_pageTitle, pageNumber.ToString("n0", _oc.SiteCulture)),
                FileName = string.Format(kPageFileNameFormat, pageNumber),
                Number = pageNumber,
                FirstPageNumber = pager.FirstPage,
                LastPageNumber = pager.LastPage,
                PreviousPageNumber = pager.PreviousPage,
                NextPageNumber = pager.NextPage,
            };
            _page.ExtraHead += _oc.CanonicalUrl.GetLink(_folder, _page.FileName);

            AddPageLinks(_page);

            // The first-page content goes into the builder ahead of the outer list.
            if (pageNumber == 1)
                _html.Append(_firstPageContent);
            _html.TagOpenStart("ul").AttributeClass("gs-name-index".AsSpan(), "gs-index-names".AsSpan()).TagOpenEnd();
            // If the page's first item has the same group key as the last surname written, the
            // surname heading is repeated with the continued marker and no id. Otherwise the first
            // RenderItem's SetValue triggers a normal heading. CurrentValue is null before any
            // item has been seen. PageEnd resets _listIsOpen, so nothing is closed here.
            if (_surnameChange.CurrentValue != null && _surnameChange.CurrentValue.Equals(pager.Item.GroupKey, StringComparison.OrdinalIgnoreCase))
                RenderSurname(true);
        }

        public void PageEnd(IPager<NameIndexEntry> pager, IEnumerable<NameIndexEntry> collection,
            int pageNumber, int firstItem, int lastItem)
        {
            // The last item index is scaled to a percentage and truncated. For example, item 250
            // of 1000 reports 25.
            double pc = 100.0 * lastItem / pager.ItemCount;
            _worker.ReportProgress((int)Math.Truncate(pc));

            // Closes the nested names list, then the surname's list item, then the outer list
            // opened in PageStart.
            _html.TagClose();
            _html.TagClose();
            _listIsOpen = false;
            _html.TagClose();

            _page.Content.Append(_html.StringBuilder);
            // The page keeps the markup and the builder is emptied for the next page.
            _html.Clear();

            (_page.PageSet as PageSet).RenderPage(_page);
            FileUtility.WriteAllText(Path.Combine(_outputFolderPath, _page.FileName), _page.Html.StringBuilder);
        }

        private void SurnameChange_Change(object sender, StringChangedEventArgs e)
        {
            RenderSurname(false);
        }

        /// <summary>
        /// Builds a surname heading inside the outer list. Any nested list still open from the
        /// previous surname is closed first.
        /// </summary>
        private void RenderSurname(bool isContinuation)
        {
            if (_listIsOpen)
            {
                _html.TagClose();
                _html.TagClose();
            }
            string id = string.Empty;
            if (!isContinuation)
                id = HtmlUtility.GetAttribute("id", "s" + _surnameHandler.AddSurname(_pager.Item.SurnameIndexCharacter, _pager.Item.Surname, _page.Number));
            _html.TagOpen("li", id).Append(_pager.Item.SurnameForDisplay(_missingSurname));
            // A repeated heading on a later page is marked with the continued markup instead of
            // getting a second id.
            if (isContinuation)
                _html.Append(_continued);
            _html.TagOpenStart("ul").AttributeClass("gs-name-index-names".AsSpan()).TagOpenEnd();
            _listIsOpen = true;
        }

        public void RenderItem(IPager<NameIndexEntry> pager, IEnumerable<NameIndexEntry> collection, NameIndexEntry item)
        {
            // SetValue runs before the item is opened, so a new surname heading and its nested
            // list are written ahead of this name.
            _surnameChange.SetValue(item.GroupKey, StringComparison.OrdinalIgnoreCase);
            _html.TagOpenStart("li");
            Person p = item.TagName.Person;
            // The display name is formatted surname first and then linked when the person link
            // supports it.
            string name = _oc.PersonLink.GetLinkOrName(p.ID, GetName(item));
            if (_addReferences)
            {
                AddPersonReference(p);
                // The "i" id matches the "#i" fragment that AddPersonReference builds, so
                // references land on this list item.
                _html.AttributeId("i".AsSpan(), p.ID);
            }
            _html.TagOpenEnd();

            if (_oc.NameIcons.HasIcons)
                name = _oc.NameIcons.GetIcons(NameIconContext.IndexName, p, name);
            _html.Append(name);

            // The lifespan is appended only for people the filter shows in the normal area.
            if (_oc.PersonFilter.ShowPersonByArea(p, PersonFilterArea.Normal))
            {
                _html.Append(' ');
                _oc.DateFormats.NameIndexLifespan.Format(_html.StringBuilder, p.Birth, p.Death);
            }

            _html.TagClose();
        }

        private void AddPersonReference(Person person)
        {
            if (person != null && _addReferences)
            {
                // The URL is relative to a sibling folder. With folder "names" and page "ni2.htm",
                // it becomes "../names/ni2.htm#i" followed by the person's ID.
                string url = $"../{_folder}/{_page.FileName}#i{person.ID}";
                _oc.PersonReferences.AddReference(person, url, _referenceSource);
            }
        }

        private string GetName(NameIndexEntry item)
        {
            // Missing name parts come out as the placeholder texts given to the formatter in the
            // constructor.
            return item.TagName.Format(_nameFormatter, PartsFormatType.SurnameFirst);
        }

        /// <summary>
        /// Prev/next items are added only when the option is on and the page has at least one
        /// positive neighbour number. A side with no neighbour still gets a captioned item with an
        /// empty target. For example, page 1 of 3 gets an empty Previous and a Next pointing to
        /// "ni2.htm".
        /// </summary>
        private void AddPageLinks(Page page)
        {
            if (_includePrevNext)
                if (page.PreviousPageNumber > 0 || page.NextPageNumber > 0)
                {
                    if (page.PreviousPageNumber > 0)
                        page.PreviousPageItem = new MenuItem(_prevTitle, string.Format(kPageFileNameFormat, page.PreviousPageNumber), MenuLocation.FileName, true);
                    else page.PreviousPageItem = new MenuItem(_prevTitle, string.Empty, MenuLocation.FileName, true);
                    if (page.NextPageNumber > 0)
                        page.NextPageItem = new MenuItem(_nextTitle, string.Format(kPageFileNameFormat, page.NextPageNumber), MenuLocation.FileName, true);
                    else page.NextPageItem = new MenuItem(_nextTitle, string.Empty, MenuLocation.FileName, true);
                }
        }
    }
}
