/*
 * Collects surnames while the name index is made and later writes the surname index pages from
 * them. AddSurname gives each surname a running number, which NameIndexPageHandler uses as an
 * anchor id. A pager over Surnames then drives the output: PageStart creates the page and opens
 * the outer list, a change of character starts a heading through RenderSurnameCharacter,
 * RenderItem writes a link to the surname's anchor on its name index page, and PageEnd closes the
 * lists, renders the page and writes it. Surnames holds only what AddSurname has added, so the
 * name index pass has to run before this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;
using GedSite.Scripting;
using GedSite.ScriptLibrary;
using GedSite.UserItems;

namespace GedSite
{
    internal sealed class SurnameIndexPageHandler : IPagedItemHandler<SurnameIndexEntry>
    {
        /// <summary>
        /// Page 4 becomes "si4.htm", the same pattern the character index links use.
        /// </summary>
        public const string kPageFileNameFormat = "si{0}.htm";

        private static readonly ILogger log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod());

        private readonly BackgroundWorker _worker;
        private readonly FormProgress _progressForm;
        private readonly OutputContext _oc;
        private readonly string _firstPageContent;
        private readonly string _folder;
        private readonly PropertiesContext _pc;
        private readonly StringChange _surnameCharacterChange;
        private readonly HtmlBuilder _html;
        /// <summary>
        /// Entries are kept in the order AddSurname is called, so entry n sits at index n-1.
        /// </summary>
        private readonly List<SurnameIndexEntry> _surnames;
        private readonly bool _includePrevNext;
        private readonly string _outputFolderPath;
        private readonly string _makingPageFormat;
        private readonly string _continued;
        private readonly string _missingSurname;
        private readonly string _pageTitle;
        private readonly string _nextTitle;
        private readonly string _prevTitle;
        private readonly string _nameIndexLinkFormat;

        private Page _page;
        private bool _listIsOpen;

        public SurnameIndexPageHandler(BackgroundWorker worker, FormProgress progressForm, OutputContext outputContext, NameIndexOptions options)
        {
            _worker = worker;
            _progressForm = progressForm;
            _oc = outputContext;

            _folder = options.Folder;
            _surnames = new List<SurnameIndexEntry>();

            _pc = outputContext.PropertiesContext;
            // Page 3 and anchor 12 give "../folder/ni3.htm#s12", matching the "s" id that
            // NameIndexPageHandler.RenderSurname writes.
            _nameIndexLinkFormat = "<a href=\"../" + _folder + "/ni{0}.htm#s{1}\">{2}</a>";
            ItemsPerPage = options.SurnamesPerPage;
            Reserve = options.SurnameIndexReserve;
            _firstPageContent = options.FirstSurnamePageContent;

            _makingPageFormat = _pc.GetName("ui.making-name-index-page");
            _missingSurname = _pc.GetStringsValue("strings-names.missing-surname");
            _pageTitle = _pc.GetStringsValue("strings-pages.title-surname-index");
            _pageTitle = options.TitlePrefix + _pageTitle;
            _nextTitle = _pc.GetStringsValue("strings-pages.next-page-caption");
            _prevTitle = _pc.GetStringsValue("strings-pages.prev-page-caption");
            _includePrevNext = _pc.File.GetValueBoolean("pageset-name-index.include-prev-next", false);

            // This constructor does not create the folder; NameIndexPageHandler's constructor
            // creates the same path.
            _outputFolderPath = Path.Combine(_pc.Paths.OutputFolder(), _folder);

            _html = new HtmlBuilder() { IsXHtml = outputContext.IsXHtml };
            // _html is used as scratch space here and cleared before any page markup is written.
            _continued = InitializeContinued(_pc, _html);
            _surnameCharacterChange = new StringChange();
            _surnameCharacterChange.Changed += new EventHandler<StringChangedEventArgs>(SurnameCharacterChange_Change);
        }

        public IEnumerable<SurnameIndexEntry> Surnames { get { return _surnames; } }

        public int ItemsPerPage { get; private set; }
        public int Reserve { get; private set; }

        /// <summary>
        /// Markup supplied by the caller that is appended to every page, after the first-page
        /// content and before the surname list.
        /// </summary>
        public string SurnameCharacterIndex { get; set; }

        /// <summary>
        /// Wraps the configured continued text in a span with class "gs-continued" and returns that
        /// markup. The builder is cleared so the caller can keep using it. A null or empty setting
        /// is returned unchanged, so no marker appears.
        /// </summary>
        public static string InitializeContinued(PropertiesContext propertiesContext, HtmlBuilder html)
        {
            string continued = propertiesContext.GetStringsValue("strings-surname-index.continued");
            if (!string.IsNullOrEmpty(continued))
            {
                html.TagOpenStart("span").AttributeClass("gs-continued".AsSpan()).TagOpenEnd().Append(continued).TagClose();
                continued = html.ToString();
                html.Clear();
            }
            return continued;
        }

        /// <summary>
        /// Numbers start at 1: the first call returns 1 and the third returns 3. Every call adds a
        /// new entry, including for a surname that was seen before.
        /// </summary>
        public int AddSurname(char surnameCharacter, string surname, int nameIndexPageNumber)
        {
            int number = _surnames.Count + 1;
            _surnames.Add(new SurnameIndexEntry(surnameCharacter, surname, nameIndexPageNumber, number));
            return number;
        }

        public void CollectionStart(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection)
        {
            log.Info("Started making Surname Index pages");
            _worker.ReportProgress(0);
        }

        public void CollectionEnd(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection)
        {
            log.Info("Finished making Surname Index pages");
            _worker.ReportProgress(100);
        }

        public void PageStart(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection,
            int pageNumber, int firstItem, int lastItem)
        {
            _progressForm.Message = string.Format(_makingPageFormat, pageNumber.ToString());
            // firstItem and lastItem index _surnames directly, so they must be valid positions in
            // that list.
            log.Info("Start of surname page {0}, items {1}({2}) to {3}({4})", pageNumber.ToString(), firstItem.ToString(), _surnames[firstItem].Surname, lastItem.ToString(), _surnames[lastItem].Surname);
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
            // The first-page content goes straight into the page content, ahead of the character
            // index and the surname list.
            if (pageNumber == 1)
                _page.Content.Append(_firstPageContent);
            _page.Content.Append(SurnameCharacterIndex);
            _html.TagOpenStart("ul").AttributeClass("gs-name-index".AsSpan(), "gs-index-surnames".AsSpan()).TagOpenEnd();
            // If the page begins inside the same character as the previous page, that character's
            // heading is repeated with the continued marker and no id.
            if (_surnameCharacterChange.CurrentValue != null && _surnameCharacterChange.CurrentValue.Equals(pager.Item.GroupKey, StringComparison.OrdinalIgnoreCase))
                RenderSurnameCharacter(pager.Item.GroupKey, true);
        }

        public void PageEnd(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection,
            int pageNumber, int firstItem, int lastItem)
        {
            // For example, item 40 of 200 reports 20.
            double pc = 100.0 * lastItem / pager.ItemCount;
            _worker.ReportProgress((int)Math.Truncate(pc));
            // This closes the open character's surname list, its list item and then the outer list.
            _html.TagClose();
            _html.TagClose();
            _html.TagClose();
            _listIsOpen = false;
            _page.Content.Append(_html.StringBuilder);
            _html.Clear();
            (_page.PageSet as PageSet).RenderPage(_page);
            FileUtility.WriteAllText(Path.Combine(_outputFolderPath, _page.FileName), _page.Html.StringBuilder);
        }

        private void SurnameCharacterChange_Change(object sender, StringChangedEventArgs e)
        {
            // e.Value is the new group key, the surname's index character.
            RenderSurnameCharacter(e.Value, false);
        }

        private void RenderSurnameCharacter(string groupKey, bool isContinuation)
        {
            // The nested list and the previous character's list item are closed here.
            if (_listIsOpen)
            {
                _html.TagClose();
                _html.TagClose();
            }
            string id = string.Empty;
            if (!isContinuation)
                id = HtmlUtility.GetAttribute("id", "ci" + Convert.ToInt32(groupKey[0]));
            _html.TagOpen("li", id).Append(groupKey);
            if (isContinuation)
                _html.Append(_continued);
            _html.TagOpenStart("ul").AttributeClass("gs-surname-list".AsSpan()).TagOpenEnd();
            _listIsOpen = true;
        }

        public void RenderItem(IPager<SurnameIndexEntry> pager, IEnumerable<SurnameIndexEntry> collection, SurnameIndexEntry item)
        {
            // The group key is set first so a new character heading is written ahead of this
            // surname's link.
            _surnameCharacterChange.SetValue(item.GroupKey, StringComparison.OrdinalIgnoreCase);
            string link = string.Format(_nameIndexLinkFormat, item.NameIndexPageNumber.ToString(),
                item.NameIndexTargetNumber.ToString(), item.SurnameForDisplay(_missingSurname));
            _html.Tag("li", link);
        }

        /// <summary>
        /// Same prev/next rule as the name index, but with "si" file names. A side with no
        /// neighbour gets a captioned item with an empty target, and no items are set when neither
        /// neighbour number is positive.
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
