/*
 * Writes the person pages: each person marked IncludeAlways is grouped by page number, and each
 * group becomes one "p{n}.htm" file in that group's folder. The constructor reads the enabled
 * person-entry items, reordering exhibit entries for the Narration format. It also orders the tag
 * sets, reads captions, and prepares Family Explorer options and JSON-LD only when they are used.
 * DoWork loads the format script and renders page after page: scripts and prev/next links, Family
 * Explorer data, one block per person, JSON-LD, then the file write. Per-person and per-page state
 * on this object and on the output context is set and cleared around each call, so renders must
 * not overlap.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Xml;
using GedSite.ScriptLibrary;
using GedSite.Scripting;
using GedSite.Variables;
using CalnoVia.Extensions;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Include;
using CalnoVia.Properties;
using CalnoVia.Scripting;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Windows;
using CalnoVia.Xml;

namespace GedSite
{
    internal sealed class PersonPageMakerAsync
    {
        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
        private readonly PageSets _pageSets;
        private readonly OutputContext _outputContext;
        private readonly PropertiesContext _pc;
        /// <summary>
        /// Working list for the current person: filled by PrepareTags, handed to every tag set in
        /// SelectTags and cleared at the end of RenderPerson.
        /// </summary>
        private readonly List<TagSetTag> _tags;
        private readonly JsonLd _jsonLd;
        /// <summary>
        /// JavaScript assignment text that is set only when a Family Explorer entry exists, and
        /// passed into each page's Family Explorer data.
        /// </summary>
        private readonly string fexOptions;
        private readonly bool _addJsonLd;

		private readonly string pageTitle;
        private readonly string nextItemCaption;
        private readonly string prevItemCaption;
        private readonly bool includePrevNext;
        private readonly bool useOnePersonScript;

        private Format _format;
        private List<PersonEntry> _personEntries;
        private List<PersonEntryTagSet> _tagSets;
        private List<ITagSetPredicate> _filters;
        /// <summary>
        /// Set by PreparePersonEntries when any entry is a PersonEntryFamilyExplorer;
        /// fexSurnameFirst then holds the name format of the last such entry.
        /// </summary>
        private bool useFamilyExplorer;
        /// <summary>
        /// Recreated for each page by AddFamilyExplorerData and read by RenderPerson; it is only
        /// assigned when useFamilyExplorer is true.
        /// </summary>
        private SiteSearch pageData;
        private bool fexSurnameFirst;

        public PersonPageMakerAsync(OutputContext outputContext)
        {
            _outputContext = outputContext;
            _pc = outputContext.PropertiesContext;
            _pageSets = outputContext.PageSets;
            _tags = [];

            // Order matters: PrepareTagSets scans _personEntries, and the useFamilyExplorer and
            // fexSurnameFirst values read below are only set by PreparePersonEntries.
            AddTagFilters();

            PreparePersonEntries();
            PrepareTagSets();

            pageTitle = _pc.GetStringsValue("strings-pages.title-person-page");
            nextItemCaption = _pc.GetStringsValue("strings-pages.next-page-caption");
            prevItemCaption = _pc.GetStringsValue("strings-pages.prev-page-caption");
            includePrevNext = _pc.File.GetValueBoolean("pageset-personpage.include-prev-next", false);
            _addJsonLd = _pc.File.GetValueBoolean("publish.add-json-ld", false);
            if (_addJsonLd)
            {
                _jsonLd = new JsonLd(outputContext);
            }
            useOnePersonScript = true;

            if (useFamilyExplorer)
            {
                fexOptions = GetFamilyExplorerOptions();
            }
        }

        /// <summary>
        /// Produces one JavaScript statement that replaces famexp_data.oOptions with a new object
        /// literal. Because the right-hand side is evaluated first, initialsLength carries over
        /// from the existing options. The headings are escaped with JavaScriptStringEncode because
        /// they sit inside single quotes.
        /// </summary>
        private string GetFamilyExplorerOptions()
        {
            var sb = new StringBuilder();
            sb.Append("famexp_data.oOptions={");
            sb.Append("optionalInitials:true,");
            sb.Append("initialsLength:famexp_data.oOptions.initialsLength,");
            sb.Append($"childrenHeading:'{HttpUtility.JavaScriptStringEncode(_pc.GetStringsValue("strings-family-explorer.partners-and-children-heading"))}',");
            sb.Append($"siblingHeading:'{HttpUtility.JavaScriptStringEncode(_pc.GetStringsValue("strings-family-explorer.sibling-heading"))}',");
            sb.Append("surnameFirst:").JsonAppend(fexSurnameFirst).Append(',');
            sb.Append("groupPrefix:'../',");
            sb.Append("filetype:'htm'");
            sb.Append("};");

            return sb.ToString();
        }

        private void AddTagFilters()
        {
            // The predicates are applied through _filters.Evaluate in PrepareTags to decide which
            // of a person's tags reach the tag sets.
            _filters = [];
            _filters.AddFilter(new TagSetPredicatePrimaryName());
            _filters.AddFilter(new TagSetPredicateTagType(_pc));
        }

        /// <summary>
        /// Keeps the "p" children of person-entry.pe-items whose item.enabled is true and numbers
        /// them 1, 2, 3… in that order. For each one, _pc.ParentElement points at the element while
        /// the factory creates its entry, and the finally block restores the previous element even
        /// if creation throws.
        /// </summary>
        private void PreparePersonEntries()
        {
            _personEntries = [];

            XmlElement current = _pc.ParentElement;
            try
            {
                PersonEntryFactory factory = PersonEntryFactory.GetFactory();

                var itemElements = _pc.File.GetValueElement("person-entry.pe-items").GetNodeList("p");

				List<XmlElement> peElements = [];
				// Pre-incremented in the factory call, so the first entry gets display sequence 1.
				int displaySequence = 0;
				foreach (XmlElement peElement in itemElements)
                {
                    if (_pc.File.GetValueBoolean(peElement, "item.enabled", false))
                    {
                        peElements.Add(peElement);
                    }
                }
                if (_pc.File.GetValueString("format.format").Equals("Narration"))
                {
                    peElements = AdjustPEForNarration(peElements);
                }
                foreach (XmlElement peElement in peElements)
                {
                    _pc.ParentElement = peElement;
                    PersonEntry personEntry = factory.NewPersonEntry(_outputContext, peElement, (displaySequence += 1));
                    _personEntries.Add(personEntry);
                    if (personEntry is PersonEntryFamilyExplorer pefe)
                    {
                        fexSurnameFirst = pefe.NameFormat.Equals("surname-first");
                        useFamilyExplorer = true;
                    }
                }
            }
            finally
            {
                _pc.ParentElement = current;
            }
        }

        /// <summary>
        /// For the Narration format, adjusts a person-exhibits entry that sits right before a
        /// tag-set-body entry, or before a tag-set-no-output entry followed by a tag-set-body
        /// entry, so its image floats beside the text. Other elements pass through in order. It
        /// writes property values on the elements themselves and on
        /// exhibits.person-image-alignment. Example: with keys [exhibits, no-output, body], primary
        /// "both", primary image "embed" and person image something else, the result is
        /// [exhibits(primary-only), clone(not-primary), no-output, body].
        /// </summary>
        private List<XmlElement> AdjustPEForNarration(List<XmlElement> elements)
        {
            List<XmlElement> newElements = [];
            PropertyFile file = _pc.File;
            // Each step looks ahead to the next element, so the loop stops one short and the last
            // element is appended unchanged afterwards. An empty list returns empty because the
            // guard below skips the append.
            for (int i = 0; i < elements.Count - 1; i++)
            {
                XmlElement element = elements[i];
                string nextKey = elements[i + 1].GetAttribute("k");
                // An empty key when there is no element two places ahead, so the second pattern
                // cannot match.
                string followingKey = (i + 2 < elements.Count) ? elements[i + 2].GetAttribute("k") : "";
                if (element.GetAttribute("k").Equals("pe-item-person-exhibits"))
                {
                    if (nextKey.Equals("pe-item-tag-set-body") 
                        || (nextKey.Equals("pe-item-tag-set-no-output") && followingKey.Equals("pe-item-tag-set-body")))
                    {
                        string primaryImage = file.GetValueString("exhibits.personprimary-image");
                        string personImage = file.GetValueString("exhibits.person-image");
                        string personAlignment = file.GetPropertyValue("exhibits.person-image-alignment");
                        // Any alignment other than "left" or "right" is stored as "left".
                        if (!personAlignment.Equals("left") && !personAlignment.Equals("right"))
                        {
                            personAlignment = "left";
                        }
                        // "primary-only" is floated and kept. "not-primary" is floated with its
                        // title hidden. "both" either splits or falls through to the embed check
                        // below. Any other value hits default, which continues without adding, so
                        // that element is left out of the result.
                        switch (file.GetValueString(element, "pe-item-person-exhibits.primary"))
                        {
                            case "primary-only":
                                file.SetPropertyValue("exhibits.person-image-alignment", personAlignment);
                                file.SetPropertyValue(element, "pe-item-person-exhibits.float", "1");
                                newElements.Add(element);
                                continue;
                            case "both":
                                file.SetPropertyValue("exhibits.person-image-alignment", personAlignment);
                                if (primaryImage.Equals("embed") && !personImage.Equals("embed"))
                                {
                                    file.SetPropertyValue(element, "pe-item-person-exhibits.primary", "primary-only");
                                    file.SetPropertyValue(element, "item.show-title", "0");
                                    file.SetPropertyValue(element, "pe-item-person-exhibits.float", "1");
                                    newElements.Add(element);
                                    // The deep copy carries every property child of the original,
                                    // including the title and float values just set. It exists
                                    // only in the returned list and is not inserted into the XML
                                    // tree.
                                    XmlElement newElement = (XmlElement)element.CloneNode(true);
                                    file.SetPropertyValue(newElement, "pe-item-person-exhibits.primary", "not-primary");
                                    newElements.Add(newElement);
                                    continue;
                                }
                                break;
                            case "not-primary":
                                file.SetPropertyValue("exhibits.person-image-alignment", personAlignment);
                                _pc.File.SetPropertyValue(element, "item.show-title", "0");
                                _pc.File.SetPropertyValue(element, "pe-item-person-exhibits.float", "1");
                                newElements.Add(element);
                                continue;
                            default:
                                continue;
                        }
                        // For "both" without a split: when both images embed, or neither does, the
                        // single entry is floated with its title hidden. Otherwise it is kept
                        // unchanged.
                        if ((primaryImage.Equals("embed") && personImage.Equals("embed"))
                            || (!primaryImage.Equals("embed") && !personImage.Equals("embed")))
                        {
                            file.SetPropertyValue(element, "item.show-title", "0");
                            file.SetPropertyValue(element, "pe-item-person-exhibits.float", "1");
                            newElements.Add(element);
                            continue;
                        }
                        newElements.Add(element);
                        continue;
                    }
                }
                newElements.Add(element);
            }
            if (elements.Count > 0)
            {
                newElements.Add(elements[elements.Count - 1]);
            }
            return newElements;
        }

        private int GetPersonPageNumber(Person person)
        {
            return _outputContext.PersonPageGroups.GetPageNumber(person.ID);
        }

        public void DoWork(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // The worker argument is expected to be the progress form that receives status text
            // for each page.
            FormProgress progressForm = e.Argument as FormProgress;

            _format = GetFormat();

            // GroupBy is deferred, so Count, Any and the pager each enumerate the query again and
            // call GetPersonPageNumber again.
            IEnumerable<IGrouping<int, Person>> pageGroups = Database.People
                .Where(person => person.Included == PersonIncluded.IncludeAlways)
                .GroupBy(person => GetPersonPageNumber(person));

            log.Info("Person pages={0}", pageGroups.Count().ToString("#0"));

            if (pageGroups.Any())
            {
                var pagedPeople = new PagerByGrouping<Person>(pageGroups);

                log.Info("First page={0}, last page={1}", pagedPeople.FirstPage.ToString(), pagedPeople.LastPage.ToString());

                RenderPages(worker, e, progressForm, pagedPeople);
            }
        }

        private void RenderPages(BackgroundWorker worker, DoWorkEventArgs e, FormProgress progressForm, PagerByGrouping<Person> pagedPeople)
        {
            string message = _pc.GetName("ui.making-person-page");

            double count = 0.0;
            // Each rendered page adds 100 / Count to the running total, which is truncated to an
            // int for each report.
            double incrementProgress = 100.0 / pagedPeople.Count;

            worker.ReportProgress(0);

            foreach (IGrouping<int, Person> people in pagedPeople.Pages)
            {
                string statusText = string.Format(message, people.Key);
                log.Info(statusText);
                progressForm.Message = statusText;

                RenderPage(pagedPeople, people);

                worker.ReportProgress((int)Math.Truncate(count += incrementProgress));

                // Checked only after a page has been fully written, so cancelling never leaves a
                // partly written page from this loop.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds and writes one page file for a group of people who share a page number.
        /// CurrentPersonPage is set first because the canonical link, the folder and the file path
        /// all depend on it. The finally block clears Subject and CurrentPersonPage even if
        /// rendering throws.
        /// </summary>
        private void RenderPage(PagerByGrouping<Person> pagedPeople, IGrouping<int, Person> people)
        {
            try
            {
                int firstId = people.First().ID;
                // The page's location is taken from the first person in the group.
                _outputContext.CurrentPersonPage = _outputContext.PersonPageGroups.GetLocation(firstId);

                Page page = new Page(_outputContext)
                {
                    PageSet = _pageSets["pageset-personpage"],
                    Title = string.Format(pageTitle, people.Key.ToString("n0", _outputContext.SiteCulture)),
                    FileName = "p" + people.Key.ToString() + ".htm",
                    Number = people.Key,
                    FirstPageNumber = pagedPeople.FirstPage,
                    LastPageNumber = pagedPeople.LastPage,
                    PreviousPageNumber = pagedPeople.PreviousPage(people.Key),
                    NextPageNumber = pagedPeople.NextPage(people.Key)
                };

                page.ExtraHead += _outputContext.CanonicalUrl.GetLink("g", _outputContext.CurrentPersonPage.Group, page.FileName);
				
                AddJavascript(page);
                AddPageLinks(page);

                if (useFamilyExplorer)
                {
                    // Must run before the person loop because RenderPerson asks pageData whether
                    // each person has relatives.
                    AddFamilyExplorerData(page, people);
                }

				foreach (Person person in people)
                {
                    _outputContext.Subject = person;
                    RenderPerson(page, person);
                }

                if (_addJsonLd)
                {
                    AddJsonLd(page, people);
                }

                // Create the folder for the page groups
                string groupPath = _outputContext.PersonLink.GetGroupPathByPersonID(firstId);
                // The group folder is created the first time any page in that group is written.
                if (!System.IO.Directory.Exists(groupPath))
                {
                    System.IO.Directory.CreateDirectory(groupPath);
                }

                var ps = page.PageSet as PageSet;
                // The page set composes the full page into page.Html, which is then written to the
                // path of the first person's page.
                ps.RenderPage(page);
                
                string path = _outputContext.PersonLink.GetPagePathByPersonID(firstId);
                FileUtility.WriteAllText(path, page.Html.StringBuilder, true, false);
            }
            finally
            {
                _outputContext.Subject = null;
                _outputContext.CurrentPersonPage = PersonGroupAndPage.NoPersonGroupAndPage;                
            }
        }

        /// <summary>
        /// A new SiteSearch per page limits the Family Explorer data, and the later HasRelatives
        /// checks, to this page's people. The data is wrapped in a script block on ExtraJavaScript.
        /// </summary>
        private void AddFamilyExplorerData(Page page, IGrouping<int, Person> people)
        {
            pageData = new SiteSearch(_outputContext, SiteSearchMode.FamilyExplorer);

            StringBuilder sb = new();
            using (StringWriter writer = new(sb))
            {
                writer.WriteLine("<script>");
                pageData.CreateFamilyExplorerData(writer, people, fexOptions);
                writer.WriteLine("</script>");
            }
            page.ExtraJavaScript += sb.ToString();
        }

        /// <summary>
        /// Builds the document-ready calls in a fixed order; with Family Explorer the text is
        /// "onePersonPerPage();initFex();(new CardTimeline()).refresh();".
        /// </summary>
        private void AddJavascript(Page page)
        {
            StringBuilder sb = new();
            if (useOnePersonScript)
            {
                sb.Append("onePersonPerPage();");
            }
            if (useFamilyExplorer)
            {
                sb.Append("initFex();");
            }
            sb.Append("(new CardTimeline()).refresh();");
            page.ExtraDocumentReady += sb.ToString();
        }

        /// <summary>
        /// Only called when _addJsonLd is true, which is also the only case in which _jsonLd is
        /// created.
        /// </summary>
        private void AddJsonLd(Page page, IGrouping<int, Person> people)
        {
            StringBuilder sb = new();
            using (StringWriter writer = new(sb))
            {
                writer.WriteLine("<script type=\"application/ld+json\">");
                _jsonLd.AddPeople(writer, people);
                writer.WriteLine("</script>");
            }
            page.ExtraJavaScript += sb.ToString();
        }

        /// <summary>
        /// Adds links only when prev/next is enabled and at least one neighbour number is above
        /// zero. A missing neighbour still gets its caption with an empty href. Example: page 1
        /// with previous 0 and next 2 gives a blank previous item and a next link to page 2.
        /// </summary>
        private void AddPageLinks(Page page)
        {
            if (includePrevNext)
            {
                if (page.PreviousPageNumber > 0 || page.NextPageNumber > 0)
                {
                    if (page.PreviousPageNumber > 0)
                    {
                        page.PreviousPageItem = new MenuItem(prevItemCaption, _outputContext.PersonLink.GetPageHRef(page.Number, page.PreviousPageNumber), MenuLocation.MenuBar, true);
                    }
                    else
                    {
                        page.PreviousPageItem = new MenuItem(prevItemCaption, string.Empty, MenuLocation.MenuBar, true);
                    }

                    if (page.NextPageNumber > 0)
                    {
                        page.NextPageItem = new MenuItem(nextItemCaption, _outputContext.PersonLink.GetPageHRef(page.Number, page.NextPageNumber), MenuLocation.MenuBar, true);
                    }
                    else
                    {
                        page.NextPageItem = new MenuItem(nextItemCaption, string.Empty, MenuLocation.MenuBar, true);
                    }
                }
            }
        }

        /// <summary>
        /// Renders one person into the page. It resets the HTML depth, filters the person's tags
        /// and hands them to the tag sets, then lets each entry add its data. The format writes the
        /// person into a fresh builder matching the page's XHTML mode. Afterwards _tags is emptied
        /// and the citation references are cleared so nothing leaks into the next person.
        /// </summary>
        private void RenderPerson(Page page, Person person)
        {
            ResetVariableContext();

            PrepareTags(person);
            SelectTags(person);

            PersonEntrySubject personEntrySubject = new(_outputContext, person);

            // Published on the output context so entries can reach this person's citation
            // references while adding their data; cleared at the end.
            _outputContext.CitationReferences = personEntrySubject.CitationReferences;
            foreach (PersonEntry personEntry in from personEntry in _personEntries
                                                where personEntry is not PersonEntryFamilyExplorer || pageData.HasRelatives(person.ID)
                                                select personEntry)
            {
                personEntry.AddFormatData(personEntrySubject);
            }

            FormatDataPersonSubject fdps = new(person, _outputContext.NameIcons.GetIcons(NameIconContext.SubjectName, person, person.Name.Format(null)), _outputContext.DateFormats.SubjectLifespan.Format(person.Birth, person.Death));
            HtmlBuilder output = new()
            {
                IsXHtml = page.Html.IsXHtml
            };
            _format.RenderPerson(page, output, fdps, personEntrySubject.DataRecords);

            page.Content.Append(output.StringBuilder);

            _tags.Clear();
            _outputContext.CitationReferences = null;
        }

        private void ResetVariableContext()
        {
            // Only a VariableContext has its HTML depth reset; any other app context is left
            // alone.
            if (_outputContext.SentenceDispatcher.AppContext is VariableContext vc)
            {
                vc.HtmlDepth = 0;
            }
        }

        /// <summary>
        /// Collects the tag-set entries, numbers them 0, 1, 2… in entry order and sorts them with
        /// the type's own ordering. That order is the order in which SelectTags offers tags to
        /// them; the log shows each set's priority and sequence.
        /// </summary>
        private void PrepareTagSets()
        {
            _tagSets = [];
            foreach (PersonEntry personEntry in _personEntries)
            {
                if (personEntry is PersonEntryTagSet set)
                {
                    set.DisplaySequence = _tagSets.Count;
                    _tagSets.Add(personEntry as PersonEntryTagSet);
                }
            }
            _tagSets.Sort();
            if (log.IsInfoEnabled)
            {
                log.Info("TagSet selection sequence:");
                foreach (PersonEntryTagSet set in _tagSets)
                {
                    // Placeholder {0} is the title, so the line reads priority, sequence, then
                    // title.
                    log.Info("SP={1} DS={2} Set={0}", set.Title, set.SelectionPriority.ToString(), set.DisplaySequence.ToString());
                }
            }
        }

        /// <summary>
        /// Wraps each of the person's tags, finds this person's participant in it and keeps only
        /// the tags for which the filter list evaluates to true.
        /// </summary>
        private void PrepareTags(Person person)
        {
            for (int i = 0; i < person.Tags.Count; i = i + 1)
            {
                TagSetTag tst = new(person.Tags[i]);
                Participant participant = tst.Tag.Participants.Get(person);
                if (_filters.Evaluate(participant, tst))
                {
                    _tags.Add(tst);
                }
            }
        }

        private void SelectTags(Person person)
        {
            // Runs in the sorted selection order from PrepareTagSets, always over the same shared
            // _tags list.
            for (int i = 0; i < _tagSets.Count; i = i + 1)
            {
                _tagSets[i].SelectTags(person, _tags);
            }
        }

        /// <summary>
        /// The script name is the format setting plus ".cs", so "Narration" becomes "Narration.cs".
        /// The script is located through GetFormatFilePath, obtained from ScriptManager with the
        /// format template, and initialized with the child list format.
        /// </summary>
        private Format GetFormat()
        {
            PrepareWithTemplate ps = new(_pc.FolderSet, @"Templates\format-template.cs");
            string filename = _pc.File.GetValueString("format.format") + ".cs";
            var path = Format.GetFormatFilePath(_pc, filename);
            Format f = ScriptManager.GetFormatScript(path, ps);
            f.Initialize(_outputContext, GetChildListFormat());
            return f;
        }

        private ChildListFormat GetChildListFormat()
        {
            // The first PersonEntryFamilySections entry decides the format; with none, the default
            // is used.
            for (int i = 0; i < _personEntries.Count; i++)
            {
                if (_personEntries[i] is PersonEntryFamilySections pefs)
                {
                    return pefs.ChildListFormat;
                }
            }
            return ChildListFormat.Default;
        }
    }
}
