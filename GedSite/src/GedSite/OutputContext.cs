/*
 * Holds the shared state for one site build: settings read from the property file, date and
 * sentence formatters, cultures, link helpers and the reference collections that page generators
 * fill in. The constructor reads every setting once, in an order where later objects rely on
 * earlier ones; several of them receive this context while it is still being built. Later, page
 * code pushes and pops a stack of name-link entries to change the current subject, and formats
 * sentences through the formatter and dispatcher. Problems found along the way, such as tags with
 * no sentence for a role, are counted and logged once at the end.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using GedSite.ExhibitHandlers;
using GedSite.Mapping;
using GedSite.Scripting;
using GedSite.Variables;
using VariableFormatter = CalnoVia.VariableFormatter;
using ImageCaptionPreference = CalnoVia.Genealogy.ImageCaptionPreference;
using ImageExhibit = CalnoVia.Genealogy.ImageExhibit;

namespace GedSite
{
    public sealed class OutputContext : IDateFormatterContext, ISubject
    {
        public OutputContext(PropertiesContext propertiesContext)
        {
            // The build date has to be set first, because the stamp on the next line reads it
            // through BuildDate and formats it as a 14-digit year-to-second string.
            _buildDate = DateTime.Now;
            _buildStamp = BuildDate.ToString("yyyyMMddHHmmss");
            log.Info("Initializing OutputContext");
            // Localized strings for the site language are applied before any other object is
            // created, so everything built below already sees them.
            ApplyStrings(propertiesContext);
            PropertiesContext = propertiesContext;
            _properties = new System.Collections.Generic.Dictionary<string, string>();
            string outfolder = propertiesContext.Paths.OutputFolder();
            File = propertiesContext.File;
            PersonPageGroups = new PersonPageGroups(File.GetValueInt("page-sizes.people-per-page"));
            _optionalNameLinks = new System.Collections.Generic.Stack<OptionalNameLink>();
            this._gedSiteTextCodes = new GedSiteTextCodes(this);
            PersonLink = new PersonLink(this, outfolder);
            SourceLink = new SourceLink(this, false);
            bool addCanonicalUrl = File.GetValueBoolean("publish.add-canonical-links");
            CanonicalUrl = new CanonicalUrl(addCanonicalUrl, File.GetValueString("publish.base-url"));
            _favIconHtml = GetFavIcon(propertiesContext.Paths.InputFolder());
            string nameLinks = File.GetValueString("names.name-links");
            _onlyFirstNameIsLink = nameLinks.Equals("first-reference");
            // Start the optional name link stack with an entry that has no subject
            SubjectPush(null);
            Mixer = new EmitMixedContent(propertiesContext);
            PersonReferences = new PersonReferences();
            this.Date1FormatInformation =
                new DateInformationFromStrings(propertiesContext, false);
            Date2FormatInformation =
                new DateInformationFromStrings(propertiesContext, true);
            DateFormats = new GedSiteDateFormats(propertiesContext, Date1FormatInformation, Date2FormatInformation);
            // The person filter and formatters are set up only after PropertiesContext is
            // assigned. InitializeFormatters also passes this context to SentenceItems and the
            // dispatcher factory, so the fields set above are already in place.
            InitializePersonFilter();
            InitializeFormatters();
            PronounSubstitutionEnabled = true;
            CurrentPersonPage = PersonGroupAndPage.NoPersonGroupAndPage;

            ShowCitations = File.GetValueBoolean("sources.show-citations");
            // Source numbers appear only when citations are shown and both source flags are on. If
            // any one of the three is off, ShowSources is false.
            ShowSources = ShowCitations && File.GetValueBoolean("sources.show-source-number") &&
                          File.GetValueBoolean("sources.show-sources");
            _maxSourceUrlLength = File.GetValueInt("sources.max-url-length");
            SourceTemplates = new SourceTemplates(this);
            SourceReferences = new SourceReferences();
            // The templates and this context share one SourceReferences instance, so references
            // recorded while templates are formatted are the same ones this context holds.
            SourceTemplates.SourceReferences = SourceReferences;
            AlternateFolder =
                new AlternateFile(File.GetValueString("exhibits.alternate-folder"),
                    Path.GetDirectoryName(File.GetValueString("database.database")));
            ExhibitsHandler = new GedExhibits(this);
            ExhibitReferences = new ExhibitReferences();
            EmbeddedExhibitsFirst =
                File.GetValueString("exhibits.embed-position").EqualsIgnoreCase("before-text");
            CaptionPreference =
                ImageExhibit.GetCaptionPreferenceFromKey(File.GetValueString("exhibits.caption-preference"));
            SiteCulture = GedSiteCulture.GetCulture(File.GetValueString("language.site-language"));
            // Only the exact value "use-site-language" reuses the site culture for sorting; any
            // other value is looked up as a culture of its own.
            if (File.GetValueString("language.sort-language").Equals("use-site-language"))
            {
                SortCulture = SiteCulture;
            }
            else
            {
                SortCulture = GedSiteCulture.GetCulture(File.GetValueString("language.sort-language"));
            }

            // Keys differ only by case ignored, so "Birth.Principal" and "birth.principal" add to
            // the same count.
            _missingSentences = new CalnoVia.Utility.Counters(StringComparer.OrdinalIgnoreCase);
            // Starts with a place-link handler of type NoPlaceLinks; the setter lets it be
            // replaced later.
            MapLinks = new NoPlaceLinks();
            _anchors = new AnchorManager("gsa-");
            _nameIcons = new NameIcons(propertiesContext);
            CitationRepositories = CitationRepository.GetCitationRepositories(propertiesContext);
        }

        internal IAlternateFile AlternateFolder { get; private set; }

        internal AnchorManager Anchors {
            get { return _anchors; }
        }

        internal VariableFormatter.Parser BaseParser { get; private set; }

        internal string BreakTag {
            get { return "<br/>"; }
        }

        public DateTime BuildDate {
            get { return _buildDate; }
        }

        public string BuildStamp {
            get { return _buildStamp; }
        }

        internal string BuildInformation { get; set; }

        internal CanonicalUrl CanonicalUrl { get; private set; }

        internal ImageCaptionPreference CaptionPreference { get; private set; }

        public int CitationContextId { get; set; }

        internal CitationReferences CitationReferences { get; set; }

        internal string ContinuationVariable { get; private set; }

        public PersonGroupAndPage CurrentPersonPage { get; set; }

        internal System.Collections.Generic.Dictionary<string, string> DataItems { get; set; }

        internal GedSiteDateFormats DateFormats { get; private set; }

        public IGenDateFormatInformation Date1FormatInformation { get; set; }

        public IGenDateFormatInformation Date2FormatInformation { get; set; }

        /// <summary>
        /// Reads the person-entry date format. It throws if DateFormats is still null, which can
        /// only happen if this is used before the constructor reaches the point where DateFormats
        /// is assigned.
        /// </summary>
        public GenDateFormat GenDateFormat {
            get {
                if (DateFormats == null) throw new InvalidOperationException("DateFormats is not initialized.");
                return DateFormats.PersonEntryDate;
            }
        }

        internal bool EmbeddedExhibitsFirst { get; private set; }

        internal ExhibitReferences ExhibitReferences { get; private set; }

        internal GedExhibits ExhibitsHandler { get; set; }

        internal string FavIconHtml {
            get { return _favIconHtml; }
        }

        internal PropertyFile File { get; private set; }

        internal VariableFormatter.Formatter Formatter { get; private set; }

        internal GedSiteTextCodes GedSiteTextCodes {
            get { return _gedSiteTextCodes; }
        }

        internal VariableFormatter.Parser GlobalSentenceParser { get; set; }

        public bool IsXHtml {
            get { return false; }
        }

        internal Layouts Layouts { get; set; }

        internal VariableFormatter.Parser LocalSentenceParser { get; set; }

        internal IPlaceLinks MapLinks { get; set; }

        internal EmitMixedContent Mixer { get; private set; }

        internal NameIcons NameIcons {
            get { return _nameIcons; }
        }

        internal System.Collections.Generic.List<CitationRepository> CitationRepositories { get; }

        internal bool MakeUserPages { get; set; }

        internal bool NoPersonLinks { get; set; }

        /// <summary>
        /// Returns the top entry of the name-link stack, which belongs to the current subject.
        /// </summary>
        internal OptionalNameLink OptionalNameLink {
            get { return _optionalNameLinks.Peek(); }
        }

        internal PageSets PageSets { get; set; }

        internal VariableFormatter.Parser Parser { get; set; }

        public int PersonCount { get; internal set; }

        internal PersonFilter PersonFilter { get; private set; }

        internal IPersonHRef PersonLink { get; private set; }

        internal PersonReferenceSource PersonLinkSource { get; set; }

        public PersonPageGroups PersonPageGroups { get; private set; }

        internal PersonReferences PersonReferences { get; private set; }

        internal bool PronounSubstitutionEnabled { get; set; }

        internal PropertiesContext PropertiesContext { get; private set; }

        internal bool ReplaceTagNewLines { get; set; }

        internal VariableDispatcher SentenceDispatcher { get; set; }

        internal SentenceItems SentenceItems { get; private set; }

        internal bool ShowCitations { get; set; }

        internal bool ShowSources { get; set; }

        internal System.Globalization.CultureInfo SiteCulture { get; private set; }

        internal System.Globalization.CultureInfo SortCulture { get; private set; }

        internal SourceLink SourceLink { get; private set; }

        internal SourceReferences SourceReferences { get; private set; }

        internal SourceTemplates SourceTemplates { get; private set; }

        /// <summary>
        /// Reading or writing Subject changes only the top stack entry. A nested subject therefore
        /// hides the outer one until SubjectPop.
        /// </summary>
        public Person Subject {
            get { return _optionalNameLinks.Peek().Subject; }
            set { _optionalNameLinks.Peek().Subject = value; }
        }

        /// <summary>
        /// Each new entry starts with its own first-reference setting, so whether a name is linked
        /// is tracked separately for every nested subject.
        /// </summary>
        internal void SubjectPush(Person subject)
        {
            _optionalNameLinks.Push(new OptionalNameLink(_onlyFirstNameIsLink) { Subject = subject });
        }

        internal Person SubjectPop()
        {
            return _optionalNameLinks.Pop().Subject;
        }

        internal bool SubjectLink {
            get { return _optionalNameLinks.Peek().SubjectShouldBeLinked; }
            set { _optionalNameLinks.Peek().SubjectShouldBeLinked = value; }
        }

        internal void AddExhibit(ExhibitHandler handler, string pageHRef, IHasExhibits referrer)
        {
            ExhibitReferences.Add(new ExhibitReference(handler, pageHRef, referrer));
        }

        /// <summary>
        /// The reference source is found or created by page file name, and the title is recorded
        /// only when it is first created. If personId is not in the database, the source still
        /// exists but no reference is added.
        /// </summary>
        internal void AddPersonReferenceLink(Page page, int personId)
        {
            PersonReferenceSource source = PersonReferences.GetSource(page.FileName);
            if (source == null)
            {
                source = PersonReferences.AddSource(page.FileName,
                    page.Title, PersonReferenceSourceType.UserPage);
            }

            Person person;
            if(Database.People.TryGetItem(personId, out person))
            {
                string href = Path.Combine(GedSitePaths.UserPagesFolderHRef, page.FileName);
                PersonReferences.AddReference(person, href, source);
            }
        }

        private static void ApplyStrings(PropertiesContext propertiesContext)
        {
            string siteLanguage = propertiesContext.File.GetValueString("language.site-language");
            var ps = new PropertyStrings { Converter = new StringsConverter() };
            ps.ApplyStrings(propertiesContext, siteLanguage);
        }

        /// <summary>
        /// Whether formatting succeeds or fails, the finally block clears the continuation flag, so
        /// one sentence's continuation state never carries over to the next one. Failures are
        /// logged with the subject's ID, using number grouping (12345 becomes "12,345" in cultures
        /// that group digits with commas), and rethrown wrapped as a FormatterException.
        /// </summary>
        internal void FormatSentence(System.Collections.Generic.List<CalnoVia.VariableFormatter.IEmitter> items, StringBuilder sb)
        {
            try
            {
                Formatter.Format(SentenceDispatcher, items, sb);
            }
            catch (Exception ex)
            {
                string msg = "Error '{message}' formatting sentence for ID#{id}";
                msg = msg.Replace("{message}", ex.Message).Replace("{id}", Subject.ID.ToString("N0"));
                log.Error(msg);
                throw new CalnoVia.VariableFormatter.FormatterException(msg, ex);
            }
            finally
            {
                SentenceDispatcher.VariableContext.IsContinued = false;
            }
        }

        /// <summary>
        /// DataItems is not set in the constructor and must be assigned before this is called. A
        /// name that is not present returns an empty string.
        /// </summary>
        internal string GetDataItem(string name)
        {
            if (DataItems.TryGetValue(name, out var item))
            {
                return item;
            }

            return string.Empty;
        }

        /// <summary>
        /// Searches the whole property document for the first fixed item link that has a child url
        /// entry whose value equals url, and returns its title. If there is no match, it returns an
        /// empty string.
        /// </summary>
        internal string GetFixedLinkTitle(string url)
        {
            XmlNode item;
            item = PropertiesContext.ParentElement.SelectSingleNode(
                "//p[@k='item-link-fixed' and p[@k='item.url-fixed' and @v=" + XPathLiteral(url) + "]]");
            if (item != null)
            {
                return File.GetValueString((XmlElement)item, "item.title");
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds an XPath string literal for any text. Without a single quote it wraps the text in
        /// single quotes; otherwise, without a double quote, it uses double quotes. If it has both,
        /// the text is split at each single quote into concat() parts: a'b"c becomes
        /// concat('a',"'",'b"c'). Null is treated as empty, giving ''.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            value = value ?? string.Empty;
            if (value.IndexOf('\'') == -1) return "'" + value + "'";
            if (value.IndexOf('"') == -1) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// A relative path is resolved against the input folder and normalized to a full path; an
        /// absolute path is returned unchanged.
        /// </summary>
        internal string GetInputFilePath(string path)
        {
            if (path.IsRelativePath())
            {
                path = Path.GetFullPath(Path.Combine(PropertiesContext.Paths.InputFolder(), path));
            }

            return path;
        }

        /// <summary>
        /// Builds a separate date formatter context directly from a PropertiesContext, without
        /// needing an OutputContext instance.
        /// </summary>
        internal static DateFormatterContext GetDateFormatterContext(PropertiesContext pc)
        {
            var date1FormatInformation =
                new DateInformationFromStrings(pc, false);
            var date2FormatInformation =
                new DateInformationFromStrings(pc, true);
            return new DateFormatterContext(
                GedSiteDateFormats.GetDateFormat(pc, pc.ParentElement, "dates.person-entry-date-format"),
                date1FormatInformation, date2FormatInformation);
        }

        internal string GetProperty(string name)
        {
            if (_properties.TryGetValue(name, out var property))
            {
                return property;
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the stored string "1" means true; a name that was never set reads as empty and
        /// therefore false. This matches the "1"/"0" written by the boolean SetProperty.
        /// </summary>
        internal bool GetPropertyBoolean(string name)
        {
            string value = GetProperty(name);
            return value == "1";
        }

        /// <summary>
        /// When the tag type has no role for this participant, the pair is counted as a missing
        /// sentence and null is still returned, so callers must handle null.
        /// </summary>
        internal Role GetRole(Tag tag, Participant participant)
        {
            Role role = tag.TagType.GetRoleByParticipant(participant);
            if (role == null)
            {
                SentenceMissing(tag.TagType.Label, participant.Role);
            }

            return role;
        }


        /// <summary>
        /// The href keeps the full URL, while the visible text is shortened to the configured
        /// sources.max-url-length.
        /// </summary>
        internal string LinkifyUrl(string url)
        {
            return string.Format(@"<a href=""{0}"">{1}</a>",
                url, url.ShortenUrl(_maxSourceUrlLength));
        }

        /// <summary>
        /// Writes one warning per missing label.role key, sorted by key, with the number of times
        /// it was hit.
        /// </summary>
        internal void LogMissingSentences()
        {
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>> list = _missingSentences.ToList();
            list.Sort(Counters.KeyCompareAscending);
            foreach (System.Collections.Generic.KeyValuePair<string, int> item in list) log.Warn("Sentence missing for {0} ({1})", item.Key, item.Value.ToString());
        }

        /// <summary>
        /// Null or empty text is returned as is. Otherwise line breaks become &lt;br/&gt; first,
        /// and the result then goes through the dispatcher's text handler.
        /// </summary>
        internal string PrepareText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Convert text to html replacing line breaks
                text = HtmlBuilder.TextToHtml(text, BreakTag);
                text = SentenceDispatcher.TextHandler.Format(SentenceDispatcher, text);
            }
            return text;
        }


        /// <summary>
        /// Text without '[' is returned unchanged. Newlines are removed only when the text contains
        /// '&lt;' and has line-management HTML, so line breaks already controlled by that markup
        /// are not doubled.
        /// </summary>
        internal string ResolveTextCodes(string text)
        {
            if (text.IndexOf('[') != -1)
            {
                if (text.IndexOf('<') != -1 && text.HasLineManagementHtml())
                    text = text.Replace(Environment.NewLine, "");
                text = GedSiteTextCodes.Replace(text, true);
            }

            return text;
        }

        /// <summary>
        /// Same as the overload above, but the caller's hasHtml flag replaces the check for '&lt;'.
        /// </summary>
        internal string ResolveTextCodes(string text, bool hasHtml)
        {
            if (text.IndexOf('[') != -1)
            {
                if (hasHtml && text.HasLineManagementHtml())
                    text = text.Replace(Environment.NewLine, "");
                text = GedSiteTextCodes.Replace(text, true);
            }

            return text;
        }

        internal void SentenceMissing(string label, string role)
        {
            // The key joins label and role with a dot, for example label "Birth" and role
            // "Principal" count under "Birth.Principal".
            _missingSentences.Inc(label + "." + role);
        }

        internal void SetProperty(string name, string value)
        {
            _properties[name] = value;
        }

        internal void SetProperty(string name, bool value)
        {
            _properties[name] = value ? "1" : "0";
        }

        /// <summary>
        /// Checks png, jpg, ico and gif in that order, and the first favicon file found wins. The
        /// link tag points at the up folder one level above the page; if no file is found it
        /// returns an empty string.
        /// </summary>
        private static string GetFavIcon(string inputFolderPath)
        {
            // Look for a favorite icon in any of these formats
            System.Collections.Generic.IList<string> extensions = new[] { "png", "jpg", "ico", "gif" };
            foreach (string extension in extensions)
            {
                string path = Path.Combine(inputFolderPath, "favicon." + extension);
                if (System.IO.File.Exists(path))
                {
                    log.Info("Adding HTML for favicon." + extension);
                    return @"<link rel=""shortcut icon"" href=""../up/favicon." + extension + "\">";
                }
            }

            return string.Empty;
        }

        private void InitializeFormatters()
        {
            // Tag newlines are replaced for every source application except exactly "TMG Project".
            ReplaceTagNewLines = Database.SourceApplication != "TMG Project";
            Parser = new VariableFormatter.Parser();
            // BaseParser holds on to this first parser, so the original stays available even if
            // the settable Parser is replaced later.
            BaseParser = Parser;
            GlobalSentenceParser = ParserFactory.GetParser(PropertiesContext.File, ParserContext.GlobalSentence,
                Database.SourceApplication);
            LocalSentenceParser = ParserFactory.GetParser(PropertiesContext.File, ParserContext.LocalSentence,
                Database.SourceApplication);
            SentenceDispatcher = (VariableDispatcher)ParserFactory.GetDispatcher(this, ParserContext.GlobalSentence, Database.SourceApplication);
            // The dispatcher and continuation variable both depend on the source application, so
            // sentence variables follow that application's conventions.
            ContinuationVariable = ParserFactory.GetContinuationVariable(Database.SourceApplication);
            string sentenceLanguage = PropertiesContext.File.GetValueString("language.sentence-language");
            // Punctuation handling follows the sentence language, which is set separately from the
            // site language.
            Formatter = new VariableFormatter.Formatter(VariableFormatter.PunctuationHandlerFactory.GetHandler(sentenceLanguage));
            SentenceItems = new SentenceItems(this);
        }

        private void InitializePersonFilter()
        {
            var filterInit = new PersonFilterInitializer(PropertiesContext);
            PersonFilter = new PersonFilter(filterInit);
        }

        private readonly int _maxSourceUrlLength;
        private readonly CalnoVia.Utility.Counters _missingSentences;
        private readonly System.Collections.Generic.Dictionary<string, string> _properties;
        /// <summary>
        /// The stack of name-link entries, one per nested subject. The constructor's base entry
        /// keeps it from being empty.
        /// </summary>
        private readonly System.Collections.Generic.Stack<OptionalNameLink> _optionalNameLinks;
        /// <summary>
        /// This is true only when names.name-links equals "first-reference" exactly, with matching
        /// case.
        /// </summary>
        private readonly bool _onlyFirstNameIsLink;
        private readonly AnchorManager _anchors;
        private readonly DateTime _buildDate;
        private readonly string _buildStamp;
        private readonly string _favIconHtml;
        private readonly GedSiteTextCodes _gedSiteTextCodes;
        private readonly NameIcons _nameIcons;

        private static readonly ILogger log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod());
    }
}
