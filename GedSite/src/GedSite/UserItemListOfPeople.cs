/*
 * Renders a configurable table of people as a page item. EmitContent reads the item's settings,
 * builds column items from the enabled "lop-items" children, selects included people who match the
 * criteria tree, sorts them and writes the table. Another caller can instead call
 * InitializeEmbeddedList with its own people and later call WriteEmbeddedList. WriteTable
 * temporarily changes shared output-context settings (subject links, map links, date formats, a
 * PERSON-IMAGE variable handler) and resets them in a finally block. Lists longer than
 * PeoplePerTable are split into several tables, and each written person row can raise
 * PersonChanged and add a person reference pointing back to the row's anchor.
 */
using System.IO;
using System.Xml;
using GedSite.Mapping;
using GedSite.Variables;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;
using System;

using System.Collections.Generic;
namespace GedSite
{
    sealed class UserItemListOfPeople : UserItem
    {
        #region Properties

        /// <summary>
        /// Read from "item-lop-main.people-per-table" in Initialize and raised to at least
        /// PeoplePerTableReserve, so a configured value of 10 becomes 16.
        /// </summary>
        public int PeoplePerTable { get; private set; }
        public int PeoplePerTableReserve { get; private set; }
        /// <summary>
        /// TableOpen resets this to 0. The multi-table loop counts people with it to decide when to
        /// start a new table, while the single-table loop stores the last row index in it.
        /// </summary>
        public int CurrentTablePeople { get; private set; }

        /// <summary>
        /// Raised by AddPersonRow once every column item has accepted the person and before any
        /// cells are written. Handlers may change _oc.Subject, which AddPersonRow sets back
        /// afterwards.
        /// </summary>
        public event EventHandler<LopPersonChangedEventArgs> PersonChanged;

        /// <summary>
        /// Column items in configuration order. Each one occupies ColCount columns, starting at the
        /// index InitializeItems gave it.
        /// </summary>
        List<ILopItem> _lopItems;
        List<Person> _people;
        string _sortOption;
        Page _page;
        AccentItems _accentItems;
        string _countTemplate;
        string _tableCssClass;
        bool _addMapLinks;
        GenDateFormat _dateFormat;
        GenLifespanFormat _lifespanFormat;
        PersonReferenceSource _referenceSource;
        bool _addReferences;
        /// <summary>
        /// One instance is created per table run and bound to the builder the rows go into. Only
        /// its Person is updated before each raise.
        /// </summary>
        LopPersonChangedEventArgs _personChangedEventArgs;
        string _accentLegend;

        #endregion

        #region Constructor

        public UserItemListOfPeople(OutputContext oc, PropertiesContext pc, XmlElement element, int id)
            :
            base(oc, pc, element, id)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize and InitializeItems run on every call, so settings are re-read each time.
        /// People are filtered only once at least one column item exists.
        /// </summary>
        public override void EmitContent(Page page, HtmlBuilder html)
        {
            _page = page;
            Initialize();
            InitializeItems();
            // With no enabled column items nothing is written at all, not even the count or the
            // legend.
            if (_lopItems.Count == 0) return;
            FilterPeople();
            Person.Sort(_people, _sortOption, _oc.SiteCulture);
            WriteTable(html);
        }

        /// <summary>
        /// Reads settings and column items like EmitContent but takes the caller's list as given,
        /// with no filtering or sorting. On false, _people is not assigned, and WriteTable would
        /// then use whatever list it held before.
        /// </summary>
        public bool InitializeEmbeddedList(List<Person> people)
        {
            Initialize();
            // Initialize has just read "item.add-references". Here it is forced off, and
            // WriteEmbeddedList sets it again on each call.
            _addReferences = false;
            InitializeItems();
            if (_lopItems.Count == 0) return false;
            _people = people;
            return true;
        }

        /// <summary>
        /// May be called more than once after InitializeEmbeddedList. _page supplies the file name
        /// for the person references.
        /// </summary>
        public void WriteEmbeddedList(Page page, HtmlBuilder html, bool addReferences)
        {
            _addReferences = addReferences;
            _page = page;
            WriteTable(html);
        }

        /// <summary>
        /// Everything between try and finally runs with temporary output-context settings, and the
        /// finally block puts them back even if writing throws.
        /// </summary>
        void WriteTable(HtmlBuilder html)
        {
            var saveMapLinks = _oc.MapLinks;
            var saveFormat = _oc.DateFormats.PersonEntryDate;
            var saveLifespanFormat = _oc.DateFormats.PersonEntryLifespan;
            // The PERSON-IMAGE variable is available only while this table is written.
            _oc.SentenceDispatcher.RegisterHandler("PERSON-IMAGE", typeof(PersonImageVariableHandler));
            try
            {
                _oc.SubjectLink = true;
                // With place links turned off, a NoPlaceLinks instance replaces the map links for
                // the duration.
                if (!_addMapLinks)
                    _oc.MapLinks = new NoPlaceLinks();
                _oc.DateFormats.PersonEntryDate = _dateFormat;
                _oc.DateFormats.PersonEntryLifespan = _lifespanFormat;
                WriteCount(html);
                WriteAccentLegend(html, GedSite.Charts.LegendPosition.Top);
                // The comparison is inclusive: with PeoplePerTable at 16, 16 people give one table
                // and 17 take the multi-table path.
                if (_people.Count <= PeoplePerTable)
                    AddHtmlToPageSingleTable(html);
                else
                    AddHtmlToPageMultiTable(html);
                WriteAccentLegend(html, GedSite.Charts.LegendPosition.Bottom);
            }
            finally
            {
                // SubjectLink is set to false rather than to a saved value. The other four
                // settings are restored from the copies taken above.
                _oc.SubjectLink = false;
                _oc.MapLinks = saveMapLinks;
                _oc.DateFormats.PersonEntryDate = saveFormat;
                _oc.DateFormats.PersonEntryLifespan = saveLifespanFormat;
                _oc.SentenceDispatcher.UnregisterHandler("PERSON-IMAGE");
            }
        }

        /// <summary>
        /// Writes nothing when there are no accent items or when LegendWriter says the legend is
        /// off at this position. Otherwise the legend goes in a ul with gs-c-legend plus a top or
        /// bottom class.
        /// </summary>
        void WriteAccentLegend(HtmlBuilder html, GedSite.Charts.LegendPosition position)
        {
            if (_accentItems.Count == 0) return;
            if (!LegendWriter.ShowLegend(position, _accentLegend)) return;
            html
                .TagOpenStart("ul")
                .AttributeStart("class", "gs-c-legend")
                .AttributeEnd(position == GedSite.Charts.LegendPosition.Top ? "gs-c-legend-top" : "gs-c-legend-bottom", " ")
                .TagOpenEnd();
            LegendWriter.AddAccentLegend(html, _pc, position, _accentItems, _accentLegend);
            html.TagClose();
        }

        /// <summary>
        /// Writes nothing for an empty list. Regex.Escape makes "[count]" match literally, and
        /// IgnoreCase lets "[Count] people" with 42 people become "42 people".
        /// </summary>
        void WriteCount(HtmlBuilder html)
        {
            if (_people.Count > 0)
            {
                if (!_countTemplate.IsNullOrEmpty())
                    html.Append(System.Text.RegularExpressions.Regex.Replace(_countTemplate, System.Text.RegularExpressions.Regex.Escape("[count]"), _people.Count.ToString(), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant));
                else
                    html.Comment($"People={_people.Count}");
            }
        }

        #endregion

        #region Helper (private) methods

        void Initialize()
        {
            var propertyFile = _pc.File;
            // Settings are read from _valueElement. The sort option and the per-table count come
            // through _oc.File instead of _pc.File.
            _tableCssClass = propertyFile.GetValueString(_valueElement, "item.css-class");
            _addMapLinks = propertyFile.GetValueBoolean(_valueElement, "item.place-links", false);
            _dateFormat = GedSiteDateFormats.GetDateFormat(_pc, _valueElement, "item.date-format");
            _lifespanFormat = _oc.DateFormats.GetLifespanFormat(_pc, _dateFormat, _oc.Date1FormatInformation, _oc.Date2FormatInformation, _valueElement, "item.lifespan-format");
            _accentItems = new AccentItems(_oc.PropertiesContext, _valueElement);
            _accentItems.SetCounts(1);
            _accentLegend = propertyFile.GetValueString(_valueElement, "chart.accent-legend-off");
            _countTemplate = propertyFile.GetValueString(_valueElement, "item-lop-main.count-template");
            // A template with no '<' is wrapped in a paragraph, for example "[count] people"
            // becomes "<p>[count] people</p>". A template containing markup is left as written.
            if (_countTemplate.IndexOf('<') == -1)
                _countTemplate = $"<p>{_countTemplate}</p>";

            _sortOption = _oc.File.GetValueString(_valueElement, "item.people-sort");
            PeoplePerTable = _oc.File.GetValueInt(_valueElement, "item-lop-main.people-per-table", false);
            // The reserve of 16 is the minimum table size, so PeoplePerTable is never below 16.
            PeoplePerTableReserve = 16;
            if (PeoplePerTable < PeoplePerTableReserve)
                PeoplePerTable = PeoplePerTableReserve;

            var title = propertyFile.GetValueString(_valueElement, "item.title");
            _addReferences = propertyFile.GetValueBoolean(_valueElement, "item.add-references", false);
            // Each run of Initialize calls AddSource, keyed by HtmlID and the item title, and
            // keeps the result for AddPersonReference.
            _referenceSource = _oc.PersonReferences.AddSource(HtmlID, title, PersonReferenceSourceType.Other);
        }

        /// <summary>
        /// Rebuilds the column list from scratch. Disabled children are skipped, and an unknown key
        /// throws ArgumentException. Column indexes start at 1 and advance by each item's ColCount,
        /// so items with ColCount 1, 2 and 1 start at 1, 2 and 4.
        /// </summary>
        void InitializeItems()
        {
            _lopItems = new List<ILopItem>();
            int index = 1;
            ILopItem lopItem;
            foreach (XmlElement element in _valueElement.GetNodeList("p[@k=\"lop-items\"]/p"))
            {
                if (!_pc.File.GetValueBoolean(element, "item.enabled", false)) continue;
                var key = element.GetAttribute("k");
                switch (key)
                {
                    case "lop-pi":
                        lopItem = new LopItemPersonCell();
                        break;
                    case "lop-vi":
                        lopItem = new LopItemEventCells();
                        break;
                    case "lop-sp":
                        lopItem = new LopItemSpacer();
                        break;
                    default:
                        throw new ArgumentException($"Unexpected LoP item key '{key}'");
                }
                lopItem.Initialize(_oc, element, index);
                index += lopItem.ColCount;
                _lopItems.Add(lopItem);
            }
        }

        /// <summary>
        /// Scans every person in Database.People, keeping only those whose Included state is
        /// Included and for whom the "criteria-tree" filter evaluates true. The 1024 is only the
        /// initial list capacity.
        /// </summary>
        void FilterPeople()
        {
            _people = new List<Person>(1024);
            XmlElement conditionRoot = _valueElement.SelectSingleElement("p[@k='criteria-tree']");
            CriteriaTerm conditionRootTerm = CriteriaTree.GetFilter(_pc, conditionRoot);
            foreach (Person person in Database.People)
            {
                if (person.Included != PersonIncluded.Included) continue;
                if (conditionRootTerm.Evaluate(person))
                    _people.Add(person);
            }
        }

        #region HTML Methods

        /// <summary>
        /// The first table is plain and each later one is a continuation. For example, 40 people at
        /// 16 per table give tables of 16, 16 and 8. The counter advances for every person passed
        /// in, including people AddPersonRow drops.
        /// </summary>
        void AddHtmlToPageMultiTable(HtmlBuilder html)
        {
            int personIndex = 0;
            _personChangedEventArgs = new LopPersonChangedEventArgs(html, _lopItems.Count);
            TableOpen(html, false);
            while (personIndex < _people.Count)
            {
                if (CurrentTablePeople >= PeoplePerTable)
                {
                    TableClose(html);
                    TableOpen(html, true);
                }
                AddPersonRow(html, _people[personIndex++]);
                CurrentTablePeople++;
            }
            TableClose(html);
        }

        /// <summary>
        /// Rows are built in a separate builder that is appended to the caller's builder and
        /// emptied every 100 people. The last partial batch and the closing tags are appended at
        /// the end. An empty list writes nothing.
        /// </summary>
        void AddHtmlToPageSingleTable(HtmlBuilder callerHtml)
        {
            if (_people.Count <= 0) return;
            int j = 0;
            var tableHtml = new HtmlBuilder();
            _personChangedEventArgs = new LopPersonChangedEventArgs(tableHtml, _lopItems.Count);
            TableOpen(tableHtml, false);
            for (int i = 0; i < _people.Count; i++)
            {
                AddPersonRow(tableHtml, _people[i]);
                CurrentTablePeople = i;
                j++;
                if (j == 100)
                {
                    callerHtml.Append(tableHtml);
                    j = 0;
                    tableHtml.Length = 0;
                }
            }
            TableClose(tableHtml);
            callerHtml.Append(tableHtml);
        }

        /// <summary>
        /// Opens the table with gs-lop, the user class and, for continuations, gs-lop-continuation.
        /// It then writes the optional heading and opens tbody, leaving both tbody and table for
        /// TableClose.
        /// </summary>
        internal void TableOpen(HtmlBuilder html, bool isContinuation)
        {
            html
                .TagOpenStart("table")
                .AttributeClass("gs-lop", _tableCssClass, isContinuation ? "gs-lop-continuation" : "")
                .TagOpenEnd();
            AddTableHeading(html);
            html.TagOpen("tbody");
            html.AppendLine();
            CurrentTablePeople = 0;
        }

        /// <summary>
        /// The first TagClose closes tbody and the second closes table, matching what TableOpen
        /// left open.
        /// </summary>
        internal void TableClose(HtmlBuilder html)
        {
            html.TagClose();
            html.TagClose();
        }

        /// <summary>
        /// Sets the subject, then asks every column item for its data. If any item returns false,
        /// the person gets no rows, no event and no reference. The number of tr rows is the largest
        /// item RowCount: items with 1, 3 and 2 rows give 3 rows, and each item receives the row
        /// index and that maximum.
        /// </summary>
        void AddPersonRow(HtmlBuilder html, Person person)
        {
            _oc.Subject = person;
            for (int i = 0; i < _lopItems.Count; i++)
                if (!_lopItems[i].GetDataCells(person))
                    return;
            if (PersonChanged != null)
            {
                _personChangedEventArgs.Person = person;
                PersonChanged(this, _personChangedEventArgs);
                _oc.Subject = person;
            }
            int maxRows = 0;
            for (int i = 0; i < _lopItems.Count; i++)
            {
                int rowCount = _lopItems[i].RowCount;
                if (rowCount > maxRows) maxRows = rowCount;
            }
            // The same anchor is used as the first row's id and by AddPersonRow's reference href,
            // so references land on that row.
            var href = $"a{HtmlID}-{person.ID}";
            for (int i = 0; i < maxRows; i++)
            {
                html
                    .TagOpenStart("tr")
                    .AttributeId(i == 0 ? href : string.Empty)
                    .AttributeClass(i == 0 ? "gs-lop-np" : string.Empty, _accentItems.GetAccentClass(person))
                    .TagOpenEnd();
                for (int j = 0; j < _lopItems.Count; j++)
                {
                    var lopItem = _lopItems[j];
                    // The sentence variable context's Tag and LastNamed are cleared before every
                    // item writes its cells for the row.
                    _oc.SentenceDispatcher.VariableContext.Tag = null;
                    _oc.SentenceDispatcher.VariableContext.LastNamed = null;
                    lopItem.AddDataCells(html, i, maxRows);
                }
                html.TagClose();
            }
            AddPersonReference(person);
            html.AppendLine();
        }

        /// <summary>
        /// Writes a thead only when at least one column item reports heading cells.
        /// </summary>
        void AddTableHeading(HtmlBuilder html)
        {
            if (!HasHeadings()) return;
            html.TagOpen("thead");
            html.AppendLine();
            html.TagOpen("tr");
            for (int i = 0; i < _lopItems.Count; i++)
                _lopItems[i].AddHeadingCells(html);
            html.TagClose();
            html.TagClose();
            html.AppendLine();
        }

        bool HasHeadings()
        {
            for (int i = 0; i < _lopItems.Count; i++)
                if (_lopItems[i].HasHeadingCells())
                    return true;
            return false;
        }

        void AddPersonReference(Person person)
        {
            // Skipped when references are off. This is always the case for embedded lists unless
            // WriteEmbeddedList is passed true.
            if (person == default || !_addReferences) return;
            // The href joins the user pages folder, the page file name and the row anchor
            // "#a{HtmlID}-{ID}".
            var htmlName = Path.Combine(GedSitePaths.UserPagesFolderHRef, _page.FileName);
            htmlName = $"{htmlName}#a{HtmlID}-{person.ID}";
            _oc.PersonReferences.AddReference(person, htmlName, _referenceSource);
        }

        #endregion
        #endregion
    }
}
