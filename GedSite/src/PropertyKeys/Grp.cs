/*
 * Defines 469 string constants in one static class, each a lowercase, hyphen-separated text built
 * from its identifier, so other code can refer to each key through an identifier the compiler
 * checks rather than a repeated literal. The class holds no state and no methods, so there is no
 * initialization or call order to respect. Each use of a constant is compiled to the literal
 * itself. Entries are listed in ordinal order of their values, and related keys share a leading
 * segment such as criteria, item, pe-item, strings, styles, theme or wizard.
 */
namespace PropertyKeys
{
    /// <summary>
    /// Declared without an access modifier, so as a top-level type it is internal to its assembly;
    /// being static it cannot be instantiated or inherited. Because the members are const rather
    /// than static readonly, they can appear in switch case labels, attribute arguments and
    /// optional-parameter defaults.
    /// </summary>
    static class Grp
    {
        /// <summary>
        /// Most values follow one rule: split the identifier before each capital letter, lowercase
        /// the pieces and join them with hyphens, so AccentItems becomes "accent-items". The
        /// singular value is a prefix of the plural one, so a prefix comparison against
        /// "accent-item" matches both keys, and the singular sorts first.
        /// </summary>
        public const string AccentItem = "accent-item";
        public const string AccentItems = "accent-items";
        /// <summary>
        /// Lowercase runs inside an identifier stay joined: Ancestryfamilytrees has no inner
        /// capital, so its value is the single word "ancestryfamilytrees", while ApiKeys splits at
        /// the K into "api-keys".
        /// </summary>
        public const string Ancestryfamilytrees = "ancestryfamilytrees";
        public const string ApiKeys = "api-keys";
        public const string ApplicationOptions = "application-options";
        public const string Build = "build";
        public const string Chart = "chart";
        public const string CitationRepository = "citation-repository";
        public const string Compiler = "compiler";
        /// <summary>
        /// Criteria is the bare root of the family that follows. Each Criteria* value below begins
        /// with "criteria-", so "criteria" is a leading part of all of them as well as a separate
        /// key. The family runs down to CriteriaTagText, after which the order moves on to "data".
        /// </summary>
        public const string Criteria = "criteria";
        public const string CriteriaAncestorGenerations = "criteria-ancestor-generations";
        public const string CriteriaAncestorOf = "criteria-ancestor-of";
        /// <summary>
        /// And and Or each start with a capital, so this value is "criteria-and-or". Ordering is by
        /// value, so "criteria-ancestor-of" sorts before it because "anc" precedes "and".
        /// </summary>
        public const string CriteriaAndOr = "criteria-and-or";
        public const string CriteriaCitationCount = "criteria-citation-count";
        public const string CriteriaCitationPart = "criteria-citation-part";
        public const string CriteriaCousinWithinGenerations = "criteria-cousin-within-generations";
        public const string CriteriaDescendantGenerations = "criteria-descendant-generations";
        public const string CriteriaDescendantOf = "criteria-descendant-of";
        public const string CriteriaDnaDesc = "criteria-dna-desc";
        public const string CriteriaEventCount = "criteria-event-count";
        public const string CriteriaEventGroup = "criteria-event-group";
        public const string CriteriaEventPrincipal = "criteria-event-principal";
        public const string CriteriaEventRole = "criteria-event-role";
        public const string CriteriaEventTagType = "criteria-event-tag-type";
        public const string CriteriaItem = "criteria-item";
        public const string CriteriaList = "criteria-list";
        public const string CriteriaNameCount = "criteria-name-count";
        public const string CriteriaNameTagType = "criteria-name-tag-type";
        public const string CriteriaNot = "criteria-not";
        public const string CriteriaPersonAge = "criteria-person-age";
        public const string CriteriaPersonAttribute = "criteria-person-attribute";
        public const string CriteriaPersonDead = "criteria-person-dead";
        public const string CriteriaPersonGender = "criteria-person-gender";
        public const string CriteriaPersonId = "criteria-person-id";
        public const string CriteriaPersonIncluded = "criteria-person-included";
        public const string CriteriaPersonLastEdited = "criteria-person-last-edited";
        public const string CriteriaPersonLiving = "criteria-person-living";
        public const string CriteriaPrimaryBirth = "criteria-primary-birth";
        public const string CriteriaPrimaryDeath = "criteria-primary-death";
        public const string CriteriaPrimaryImage = "criteria-primary-image";
        public const string CriteriaSourceNumber = "criteria-source-number";
        public const string CriteriaTagAge = "criteria-tag-age";
        public const string CriteriaTagDate = "criteria-tag-date";
        public const string CriteriaTagDateRestriction = "criteria-tag-date-restriction";
        public const string CriteriaTagNamePart = "criteria-tag-name-part";
        public const string CriteriaTagNote = "criteria-tag-note";
        /// <summary>
        /// A hyphen (code 45) sorts before any letter in ordinal order, so
        /// "criteria-tag-participant-index" comes before "criteria-tag-participants". The two keys
        /// differ only after "participant".
        /// </summary>
        public const string CriteriaTagParticipantIndex = "criteria-tag-participant-index";
        public const string CriteriaTagParticipants = "criteria-tag-participants";
        public const string CriteriaTagPlace = "criteria-tag-place";
        public const string CriteriaTagPlacePart = "criteria-tag-place-part";
        public const string CriteriaTagPlacePartByNumber = "criteria-tag-place-part-by-number";
        /// <summary>
        /// Digits attach to the preceding word without a hyphen, so CriteriaTagPlace1 maps to
        /// "criteria-tag-place1". Because a hyphen (code 45) sorts before the digit 1 (code 49),
        /// "criteria-tag-place-part" and "criteria-tag-place-part-by-number" sort above this entry.
        /// Ordering by identifier instead would put Place1 first, since 1 sorts before P.
        /// </summary>
        public const string CriteriaTagPlace1 = "criteria-tag-place1";
        public const string CriteriaTagPlace2 = "criteria-tag-place2";
        public const string CriteriaTagPrimary = "criteria-tag-primary";
        public const string CriteriaTagText = "criteria-tag-text";
        /// <summary>
        /// Data, Database and Dates show ordinal order among plain words: "data" is a prefix of
        /// "database" and so comes first, and "database" precedes "dates" because at the fourth
        /// character a sorts before e.
        /// </summary>
        public const string Data = "data";
        public const string Database = "database";
        public const string Dates = "dates";
        public const string Exhibits = "exhibits";
        public const string Familyhistorian = "familyhistorian";
        public const string Format = "format";
        public const string GedcomEditors = "gedcom-editors";
        public const string GedlineEditor = "gedline-editor";
        public const string Gendex = "gendex";
        /// <summary>
        /// Item is the root of the item family. Every following Item* value starts with "item-", so
        /// a check for values beginning with "item" matches all of them. It matches none of the
        /// "pe-item-" values, which begin with "pe-".
        /// </summary>
        public const string Item = "item";
        public const string ItemAnchor = "item-anchor";
        /// <summary>
        /// Box keys come in near pairs that differ only by a shortened word, such as
        /// "item-box-desc-chart" and "item-box-descendant", or "item-box-ped-chart" and
        /// "item-box-pedigree". They are distinct keys, and the shortened form sorts first because
        /// the hyphen after "desc" precedes the e of "descendant".
        /// </summary>
        public const string ItemBoxDescChart = "item-box-desc-chart";
        public const string ItemBoxDescendant = "item-box-descendant";
        public const string ItemBoxGeometry = "item-box-geometry";
        public const string ItemBoxImages = "item-box-images";
        public const string ItemBoxPedChart = "item-box-ped-chart";
        public const string ItemBoxPedigree = "item-box-pedigree";
        /// <summary>
        /// The rel keys order as "rel-chart", "rel-geometry", "relations", "relationship",
        /// "rels-chart". The hyphen after "rel" comes before any letter, and "relations" is a
        /// prefix of "relationship", so it precedes it.
        /// </summary>
        public const string ItemBoxRelChart = "item-box-rel-chart";
        public const string ItemBoxRelGeometry = "item-box-rel-geometry";
        public const string ItemBoxRelations = "item-box-relations";
        public const string ItemBoxRelationship = "item-box-relationship";
        public const string ItemBoxRelsChart = "item-box-rels-chart";
        public const string ItemCalendar = "item-calendar";
        public const string ItemCalendarEvents = "item-calendar-events";
        public const string ItemChartFilter = "item-chart-filter";
        public const string ItemChartNameDate = "item-chart-name-date";
        /// <summary>
        /// CSS and JavaScript keys each come as a link and a text variant, such as "item-css-link"
        /// and "item-css-text". Css carries a single capital, so it stays one segment rather than
        /// being split per letter.
        /// </summary>
        public const string ItemCssLink = "item-css-link";
        public const string ItemCssText = "item-css-text";
        public const string ItemCustomIndex = "item-custom-index";
        public const string ItemCustomIndexFilters = "item-custom-index-filters";
        public const string ItemCustomIndexMain = "item-custom-index-main";
        public const string ItemCustomIndexPageSizes = "item-custom-index-page-sizes";
        public const string ItemData = "item-data";
        /// <summary>
        /// ItemDynPed ("item-dyn-ped") and PeItemDynPed further down ("pe-item-dyn-ped") are
        /// separate keys. The same holds for ItemLink and PeItemLink, and for ItemLinkPerson and
        /// PeItemLinkPerson, so choosing the wrong identifier yields the other key without any
        /// compile error.
        /// </summary>
        public const string ItemDynPed = "item-dyn-ped";
        public const string ItemExhibitGallery = "item-exhibit-gallery";
        public const string ItemExtraExtra = "item-extra-extra";
        public const string ItemExtraFooter = "item-extra-footer";
        public const string ItemExtraHeader = "item-extra-header";
        public const string ItemExtraSidebar = "item-extra-sidebar";
        public const string ItemGalleryExhibits = "item-gallery-exhibits";
        public const string ItemGalleryFilter = "item-gallery-filter";
        public const string ItemGalleryHeader = "item-gallery-header";
        public const string ItemHeadText = "item-head-text";
        public const string ItemHeading = "item-heading";
        public const string ItemIdLookup = "item-id-lookup";
        public const string ItemImage = "item-image";
        public const string ItemImageGallery = "item-image-gallery";
        public const string ItemImageHeader = "item-image-header";
        public const string ItemImageLink = "item-image-link";
        public const string ItemImagePerson = "item-image-person";
        public const string ItemImagePersonHeader = "item-image-person-header";
        public const string ItemImageThumb = "item-image-thumb";
        /// <summary>
        /// ItemInclude sorts before ItemIndDescChart because "inc" precedes "ind".
        /// "item-ind-desc-chart" and "item-ind-pedi-chart" come before "item-indented-descendant"
        /// because the hyphen after "ind" precedes the e of "indented".
        /// </summary>
        public const string ItemInclude = "item-include";
        public const string ItemIndDescChart = "item-ind-desc-chart";
        public const string ItemIndPediChart = "item-ind-pedi-chart";
        public const string ItemIndentedDescendant = "item-indented-descendant";
        public const string ItemIndentedPedigree = "item-indented-pedigree";
        public const string ItemJavascriptLink = "item-javascript-link";
        public const string ItemJavascriptText = "item-javascript-text";
        public const string ItemLink = "item-link";
        public const string ItemLinkAnchor = "item-link-anchor";
        public const string ItemLinkFixed = "item-link-fixed";
        public const string ItemLinkPedigree = "item-link-pedigree";
        public const string ItemLinkPerson = "item-link-person";
        public const string ItemListType = "item-list-type";
        /// <summary>
        /// Short segments such as Lop keep their letters as written and are only lowercased, so
        /// ItemLop and ItemLopMain give "item-lop" and "item-lop-main" by the same split rule as
        /// longer words.
        /// </summary>
        public const string ItemLop = "item-lop";
        public const string ItemLopMain = "item-lop-main";
        /// <summary>
        /// The map keys order as "item-map", "item-map-events", "item-map-main", "item-map-map".
        /// The bare key comes first as a prefix of the rest, and "main" precedes "map" because i
        /// sorts before p.
        /// </summary>
        public const string ItemMap = "item-map";
        public const string ItemMapEvents = "item-map-events";
        public const string ItemMapMain = "item-map-main";
        public const string ItemMapMap = "item-map-map";
        public const string ItemNameIcon = "item-name-icon";
        public const string ItemNameIconsTable = "item-name-icons-table";
        public const string ItemPage = "item-page";
        public const string ItemPerson = "item-person";
        public const string ItemPersonEvents = "item-person-events";
        public const string ItemPtoc = "item-ptoc";
        public const string ItemSearch = "item-search";
        public const string ItemSlideshow = "item-slideshow";
        public const string ItemSlideshowMain = "item-slideshow-main";
        public const string ItemSlideshowThumbnails = "item-slideshow-thumbnails";
        public const string ItemText = "item-text";
        public const string ItemUrlHeader = "item-url-header";
        /// <summary>
        /// "item-url-header" precedes "language" only because i sorts before l. Family boundaries
        /// in the list are a result of value order, not separate sections.
        /// </summary>
        public const string Language = "language";
        public const string LayoutWidths = "layout-widths";
        /// <summary>
        /// The three Lop keys differ only in their two-letter ending, "lop-pi", "lop-sp" and
        /// "lop-vi", and are ordered by that ending.
        /// </summary>
        public const string LopPi = "lop-pi";
        public const string LopSp = "lop-sp";
        public const string LopVi = "lop-vi";
        public const string Main = "main";
        public const string MenuProperties = "menu-properties";
        public const string NameIcons = "name-icons";
        public const string Names = "names";
        public const string Notes = "notes";
        /// <summary>
        /// PageSizes ("page-sizes") precedes the pageset keys because the hyphen after "page" sorts
        /// before the s of "pageset". The family's bare key is the plural "pagesets", and it sorts
        /// after every "pageset-" value for the same reason.
        /// </summary>
        public const string PageSizes = "page-sizes";
        public const string PagesetChartpage = "pageset-chartpage";
        /// <summary>
        /// Numbered variants again append the digit directly, so PagesetCustom1 and PagesetCustom2
        /// become "pageset-custom1" and "pageset-custom2", ordered by the digit.
        /// </summary>
        public const string PagesetCustom1 = "pageset-custom1";
        public const string PagesetCustom2 = "pageset-custom2";
        public const string PagesetDefault = "pageset-default";
        public const string PagesetImagepage = "pageset-imagepage";
        public const string PagesetMainpage = "pageset-mainpage";
        /// <summary>
        /// PagesetNameIndex ("pageset-name-index") sorts before PagesetNames ("pageset-names")
        /// because after the shared "pageset-name" the hyphen precedes s.
        /// </summary>
        public const string PagesetNameIndex = "pageset-name-index";
        public const string PagesetNames = "pageset-names";
        public const string PagesetPersonpage = "pageset-personpage";
        public const string PagesetSourcepage = "pageset-sourcepage";
        public const string PagesetUserpage = "pageset-userpage";
        public const string Pagesets = "pagesets";
        public const string Panel = "panel";
        /// <summary>
        /// The pe-item family starts here. Its prefix has two segments, "pe" and "item", so these
        /// values never share a leading part with the plain "item-" values. "panel" sorts before
        /// them because a precedes e.
        /// </summary>
        public const string PeItemAncestorLineage = "pe-item-ancestor-lineage";
        public const string PeItemAttribute = "pe-item-attribute";
        public const string PeItemBreadcrumb = "pe-item-breadcrumb";
        public const string PeItemCitationList = "pe-item-citation-list";
        public const string PeItemClear = "pe-item-clear";
        public const string PeItemDynPed = "pe-item-dyn-ped";
        public const string PeItemEthnicity = "pe-item-ethnicity";
        public const string PeItemFamilyExplorer = "pe-item-family-explorer";
        public const string PeItemFamilySections = "pe-item-family-sections";
        public const string PeItemLastEdited = "pe-item-last-edited";
        public const string PeItemLink = "pe-item-link";
        public const string PeItemLinkPerson = "pe-item-link-person";
        public const string PeItemLinks = "pe-item-links";
        public const string PeItemNewContainer = "pe-item-new-container";
        public const string PeItemParentSection = "pe-item-parent-section";
        public const string PeItemPersonExhibits = "pe-item-person-exhibits";
        public const string PeItemPersonReferences = "pe-item-person-references";
        public const string PeItemRelationships = "pe-item-relationships";
        public const string PeItemSilhouette = "pe-item-silhouette";
        public const string PeItemSubjectName = "pe-item-subject-name";
        public const string PeItemSummary = "pe-item-summary";
        /// <summary>
        /// Tag-set keys follow a layered pattern: a base key such as "pe-item-tag-set-blocks" and,
        /// for several of them, companion keys ending in "-main" and "-options". The base is a
        /// prefix of its companions, so it sorts first; the pattern holds for blocks, cards, list,
        /// narrative, no-output and table.
        /// </summary>
        public const string PeItemTagSetBlocks = "pe-item-tag-set-blocks";
        public const string PeItemTagSetBlocksMain = "pe-item-tag-set-blocks-main";
        public const string PeItemTagSetBlocksOptions = "pe-item-tag-set-blocks-options";
        public const string PeItemTagSetBody = "pe-item-tag-set-body";
        public const string PeItemTagSetBodyMain = "pe-item-tag-set-body-main";
        /// <summary>
        /// "pe-item-tag-set-card" and its "-block", "-field" and "-group-" variants all sort before
        /// "pe-item-tag-set-cards", because the hyphen after "card" precedes the s. "group-all"
        /// precedes "group-alt" because l sorts before t.
        /// </summary>
        public const string PeItemTagSetCard = "pe-item-tag-set-card";
        public const string PeItemTagSetCardBlock = "pe-item-tag-set-card-block";
        public const string PeItemTagSetCardBlockField = "pe-item-tag-set-card-block-field";
        public const string PeItemTagSetCardField = "pe-item-tag-set-card-field";
        public const string PeItemTagSetCardGroupAll = "pe-item-tag-set-card-group-all";
        public const string PeItemTagSetCardGroupAlt = "pe-item-tag-set-card-group-alt";
        public const string PeItemTagSetCards = "pe-item-tag-set-cards";
        public const string PeItemTagSetCardsMain = "pe-item-tag-set-cards-main";
        public const string PeItemTagSetCardsOptions = "pe-item-tag-set-cards-options";
        public const string PeItemTagSetColumn = "pe-item-tag-set-column";
        public const string PeItemTagSetList = "pe-item-tag-set-list";
        public const string PeItemTagSetListMain = "pe-item-tag-set-list-main";
        public const string PeItemTagSetListOptions = "pe-item-tag-set-list-options";
        public const string PeItemTagSetNarrative = "pe-item-tag-set-narrative";
        public const string PeItemTagSetNarrativeMain = "pe-item-tag-set-narrative-main";
        public const string PeItemTagSetNarrativeOptions = "pe-item-tag-set-narrative-options";
        public const string PeItemTagSetNoOutput = "pe-item-tag-set-no-output";
        public const string PeItemTagSetNoOutputMain = "pe-item-tag-set-no-output-main";
        public const string PeItemTagSetNoOutputOptions = "pe-item-tag-set-no-output-options";
        public const string PeItemTagSetPersonFilter = "pe-item-tag-set-person-filter";
        public const string PeItemTagSetTable = "pe-item-tag-set-table";
        public const string PeItemTagSetTableMain = "pe-item-tag-set-table-main";
        public const string PeItemTagSetTableOptions = "pe-item-tag-set-table-options";
        public const string PeItemTagSetTagFilter = "pe-item-tag-set-tag-filter";
        public const string PeItemTagSetVirtual = "pe-item-tag-set-virtual";
        public const string PeItemText = "pe-item-text";
        /// <summary>
        /// "people" follows the whole pe-item family because the hyphen in "pe-" sorts before the o
        /// of "people". PersonEntry follows it since o precedes r.
        /// </summary>
        public const string People = "people";
        public const string PersonEntry = "person-entry";
        public const string Places = "places";
        public const string PostMakeCommand = "post-make-command";
        public const string Preferences = "preferences";
        public const string Program = "program";
        public const string Publish = "publish";
        public const string Role = "role";
        /// <summary>
        /// The capital G splits RootGroups into "root-groups", while Rootsmagic has no inner
        /// capital and stays "rootsmagic". The hyphen then puts "root-groups" first.
        /// </summary>
        public const string RootGroups = "root-groups";
        public const string Rootsmagic = "rootsmagic";
        public const string Sources = "sources";
        /// <summary>
        /// Strings is the bare root of the strings family. Each Strings* value below begins with
        /// "strings-", and the family ends before "styles" because r sorts before y.
        /// </summary>
        public const string Strings = "strings";
        public const string StringsAge = "strings-age";
        public const string StringsAgeText = "strings-age-text";
        public const string StringsBuild = "strings-build";
        public const string StringsCalendar = "strings-calendar";
        public const string StringsChart = "strings-chart";
        public const string StringsChild = "strings-child";
        public const string StringsCompiler = "strings-compiler";
        /// <summary>
        /// "strings-dates" is a prefix of its six sub-keys for days, era, labels, modifiers, months
        /// and prepositions, so it sorts directly above them.
        /// </summary>
        public const string StringsDates = "strings-dates";
        public const string StringsDatesDays = "strings-dates-days";
        public const string StringsDatesEra = "strings-dates-era";
        public const string StringsDatesLabels = "strings-dates-labels";
        public const string StringsDatesModifiers = "strings-dates-modifiers";
        public const string StringsDatesMonths = "strings-dates-months";
        public const string StringsDatesPrepositions = "strings-dates-prepositions";
        public const string StringsExhibits = "strings-exhibits";
        public const string StringsFamilyExplorer = "strings-family-explorer";
        public const string StringsFamilyHeadingSentences = "strings-family-heading-sentences";
        public const string StringsFamilySection = "strings-family-section";
        public const string StringsGender = "strings-gender";
        public const string StringsGenerations = "strings-generations";
        public const string StringsIdLookup = "strings-id-lookup";
        public const string StringsListOfPeople = "strings-list-of-people";
        public const string StringsLiving = "strings-living";
        public const string StringsNames = "strings-names";
        public const string StringsNewDocument = "strings-new-document";
        public const string StringsPages = "strings-pages";
        public const string StringsParentRelationships = "strings-parent-relationships";
        public const string StringsPeople = "strings-people";
        public const string StringsPersonEntry = "strings-person-entry";
        public const string StringsPlaces = "strings-places";
        public const string StringsPronouns = "strings-pronouns";
        public const string StringsRelationships = "strings-relationships";
        /// <summary>
        /// StringsRootstrust and StringsTmg keep their last segments as single lowercase words,
        /// "rootstrust" and "tmg", because neither has an inner capital.
        /// </summary>
        public const string StringsRootstrust = "strings-rootstrust";
        public const string StringsSearch = "strings-search";
        public const string StringsSentences = "strings-sentences";
        public const string StringsSurnameIndex = "strings-surname-index";
        public const string StringsTmg = "strings-tmg";
        public const string StringsVirtualWitnesses = "strings-virtual-witnesses";
        /// <summary>
        /// Styles is the bare root of the largest family. Its members nest over several levels,
        /// each formed by adding one more hyphenated segment to a parent value.
        /// </summary>
        public const string Styles = "styles";
        public const string StylesBlockIndent = "styles-block-indent";
        public const string StylesBody = "styles-body";
        public const string StylesCalCaption = "styles-cal-caption";
        public const string StylesCalCell = "styles-cal-cell";
        public const string StylesCalColumnHeading = "styles-cal-column-heading";
        public const string StylesCalDate = "styles-cal-date";
        public const string StylesCalDayNumber = "styles-cal-day-number";
        /// <summary>
        /// The digits attach to "number", giving "styles-cal-day-number29". It sorts right after
        /// "styles-cal-day-number", of which it is an extension, and before
        /// "styles-cal-day-only-container".
        /// </summary>
        public const string StylesCalDayNumber29 = "styles-cal-day-number29";
        public const string StylesCalDayOnlyContainer = "styles-cal-day-only-container";
        public const string StylesCalMonthContainer = "styles-cal-month-container";
        /// <summary>
        /// "styles-cal-title" precedes "styles-calendar" because the hyphen after "cal" comes
        /// before e, so every Cal key sorts ahead of the Calendar keys.
        /// </summary>
        public const string StylesCalTitle = "styles-cal-title";
        public const string StylesCalendar = "styles-calendar";
        public const string StylesCalendarDay = "styles-calendar-day";
        public const string StylesCalendarMonth = "styles-calendar-month";
        public const string StylesCharacterIndex = "styles-character-index";
        public const string StylesCharacterIndexItem = "styles-character-index-item";
        public const string StylesCharacterIndexLink = "styles-character-index-link";
        /// <summary>
        /// "styles-chart-box" is followed by its date, duplicate, female, male, spouse, subject and
        /// unknown variants, each made by appending one segment. The plain "styles-chart-date"
        /// comes after all of them because "box" precedes "date".
        /// </summary>
        public const string StylesChartBox = "styles-chart-box";
        public const string StylesChartBoxDate = "styles-chart-box-date";
        public const string StylesChartBoxDuplicate = "styles-chart-box-duplicate";
        public const string StylesChartBoxFemale = "styles-chart-box-female";
        public const string StylesChartBoxMale = "styles-chart-box-male";
        public const string StylesChartBoxSpouse = "styles-chart-box-spouse";
        public const string StylesChartBoxSubject = "styles-chart-box-subject";
        public const string StylesChartBoxUnknown = "styles-chart-box-unknown";
        public const string StylesChartDate = "styles-chart-date";
        public const string StylesChartFocusIcon = "styles-chart-focus-icon";
        public const string StylesChartFrame = "styles-chart-frame";
        public const string StylesChartIcbase = "styles-chart-icbase";
        public const string StylesChartIcbutton = "styles-chart-icbutton";
        public const string StylesChartIndented = "styles-chart-indented";
        public const string StylesChartSelected = "styles-chart-selected";
        public const string StylesCharts = "styles-charts";
        public const string StylesCiteList = "styles-cite-list";
        public const string StylesCiteListItem = "styles-cite-list-item";
        public const string StylesCommonNames = "styles-common-names";
        public const string StylesContainer = "styles-container";
        public const string StylesContent = "styles-content";
        public const string StylesCredit = "styles-credit";
        public const string StylesDynPedButton = "styles-dyn-ped-button";
        public const string StylesExhibitIcons = "styles-exhibit-icons";
        public const string StylesExhibitIconsSpan = "styles-exhibit-icons-span";
        public const string StylesExhibitText = "styles-exhibit-text";
        public const string StylesExtra = "styles-extra";
        public const string StylesFamilyExplorer = "styles-family-explorer";
        public const string StylesFamilySectionNote = "styles-family-section-note";
        public const string StylesFooter = "styles-footer";
        public const string StylesGalleryContainer = "styles-gallery-container";
        public const string StylesHeader = "styles-header";
        /// <summary>
        /// Heading keys pair a level key with a spacing key for each of h1 to h6, plus one
        /// imagepage variant for h1. The digit stays attached to the h, as in
        /// "styles-heading-h1-spacing". "styles-headings" sorts after all of them because the
        /// hyphen after "heading" precedes s.
        /// </summary>
        public const string StylesHeadingH1 = "styles-heading-h1";
        public const string StylesHeadingH1Imagepage = "styles-heading-h1-imagepage";
        public const string StylesHeadingH1Spacing = "styles-heading-h1-spacing";
        public const string StylesHeadingH2 = "styles-heading-h2";
        public const string StylesHeadingH2Spacing = "styles-heading-h2-spacing";
        public const string StylesHeadingH3 = "styles-heading-h3";
        public const string StylesHeadingH3Spacing = "styles-heading-h3-spacing";
        public const string StylesHeadingH4 = "styles-heading-h4";
        public const string StylesHeadingH4Spacing = "styles-heading-h4-spacing";
        public const string StylesHeadingH5 = "styles-heading-h5";
        public const string StylesHeadingH5Spacing = "styles-heading-h5-spacing";
        public const string StylesHeadingH6 = "styles-heading-h6";
        public const string StylesHeadingH6Spacing = "styles-heading-h6-spacing";
        public const string StylesHeadings = "styles-headings";
        public const string StylesImage = "styles-image";
        public const string StylesImageCaption = "styles-image-caption";
        public const string StylesImageCenter = "styles-image-center";
        public const string StylesImageContainer = "styles-image-container";
        public const string StylesImageGallery = "styles-image-gallery";
        public const string StylesImageInline = "styles-image-inline";
        public const string StylesImageLeft = "styles-image-left";
        public const string StylesImageRight = "styles-image-right";
        public const string StylesImageText = "styles-image-text";
        public const string StylesLinks = "styles-links";
        public const string StylesLinksActive = "styles-links-active";
        public const string StylesLinksHover = "styles-links-hover";
        public const string StylesLinksLink = "styles-links-link";
        public const string StylesLinksVisited = "styles-links-visited";
        public const string StylesLop = "styles-lop";
        public const string StylesLopNp = "styles-lop-np";
        public const string StylesLopTable = "styles-lop-table";
        public const string StylesLopTableCell = "styles-lop-table-cell";
        public const string StylesLopTableCellCentered = "styles-lop-table-cell-centered";
        public const string StylesLopTableCellRight = "styles-lop-table-cell-right";
        public const string StylesLopTableHeading = "styles-lop-table-heading";
        public const string StylesMap = "styles-map";
        public const string StylesMapCaption = "styles-map-caption";
        public const string StylesMapContainer = "styles-map-container";
        public const string StylesMapItemList = "styles-map-item-list";
        public const string StylesMapItemListItem = "styles-map-item-list-item";
        public const string StylesMapOuterContainer = "styles-map-outer-container";
        public const string StylesMapTitle = "styles-map-title";
        public const string StylesNameIndex = "styles-name-index";
        public const string StylesNameIndexGroup = "styles-name-index-group";
        public const string StylesNameIndexNames = "styles-name-index-names";
        public const string StylesNameIndexNamesList = "styles-name-index-names-list";
        public const string StylesNameIndexSurname = "styles-name-index-surname";
        /// <summary>
        /// Plain nav, menubar and sidemenu each have a disabled-item key, and menubar and sidemenu
        /// add item and link-hover keys. "styles-nav-group" sits between "styles-nav-disabled-item"
        /// and "styles-nav-menubar" because g falls between d and m.
        /// </summary>
        public const string StylesNavDisabledItem = "styles-nav-disabled-item";
        public const string StylesNavGroup = "styles-nav-group";
        public const string StylesNavMenubar = "styles-nav-menubar";
        public const string StylesNavMenubarDisabledItem = "styles-nav-menubar-disabled-item";
        public const string StylesNavMenubarItem = "styles-nav-menubar-item";
        public const string StylesNavMenubarLinkHover = "styles-nav-menubar-link-hover";
        public const string StylesNavSidemenu = "styles-nav-sidemenu";
        public const string StylesNavSidemenuDisabledItem = "styles-nav-sidemenu-disabled-item";
        public const string StylesNavSidemenuItem = "styles-nav-sidemenu-item";
        public const string StylesNavSidemenuLinkHover = "styles-nav-sidemenu-link-hover";
        public const string StylesPage = "styles-page";
        public const string StylesPageDefDef = "styles-page-def-def";
        public const string StylesPageDefList = "styles-page-def-list";
        public const string StylesPageDefTerm = "styles-page-def-term";
        public const string StylesPageList = "styles-page-list";
        public const string StylesPageListItem = "styles-page-list-item";
        public const string StylesPageTitle = "styles-page-title";
        public const string StylesPanelBlock = "styles-panel-block";
        public const string StylesPanelBlockEmpty = "styles-panel-block-empty";
        public const string StylesPanelBlockHeading = "styles-panel-block-heading";
        public const string StylesPanelBlockHeadingEmpty = "styles-panel-block-heading-empty";
        public const string StylesPanelBlockTag = "styles-panel-block-tag";
        public const string StylesPanelBlocks = "styles-panel-blocks";
        public const string StylesPanelBlocksStyles = "styles-panel-blocks-styles";
        public const string StylesPanelList = "styles-panel-list";
        public const string StylesPanelListItem = "styles-panel-list-item";
        public const string StylesPanelNarrative = "styles-panel-narrative";
        public const string StylesPanelTable = "styles-panel-table";
        public const string StylesPanelTableCell = "styles-panel-table-cell";
        public const string StylesPanelTableCellCentered = "styles-panel-table-cell-centered";
        public const string StylesPanelTableHeading = "styles-panel-table-heading";
        /// <summary>
        /// The Pe style keys share the two-segment prefix "styles-pe-". "styles-person-entry"
        /// follows them because the hyphen after "pe" sorts before the r of "person".
        /// </summary>
        public const string StylesPeContainer = "styles-pe-container";
        public const string StylesPeContainerClearfix = "styles-pe-container-clearfix";
        public const string StylesPeGender = "styles-pe-gender";
        public const string StylesPeId = "styles-pe-id";
        public const string StylesPeItemLabel = "styles-pe-item-label";
        public const string StylesPeItemValue = "styles-pe-item-value";
        public const string StylesPeLifespan = "styles-pe-lifespan";
        public const string StylesPeList = "styles-pe-list";
        public const string StylesPeListItem = "styles-pe-list-item";
        public const string StylesPeLiving = "styles-pe-living";
        public const string StylesPeOtherLifespan = "styles-pe-other-lifespan";
        public const string StylesPeParagraph = "styles-pe-paragraph";
        public const string StylesPeParagraphIndent = "styles-pe-paragraph-indent";
        public const string StylesPePersonPrefix = "styles-pe-person-prefix";
        public const string StylesPeSubjectName = "styles-pe-subject-name";
        public const string StylesPersonEntry = "styles-person-entry";
        public const string StylesPlaceLink = "styles-place-link";
        public const string StylesPlaceLinkHover = "styles-place-link-hover";
        public const string StylesPlaces = "styles-places";
        public const string StylesSidebar = "styles-sidebar";
        public const string StylesSiteTitle = "styles-site-title";
        public const string StylesSlideshow = "styles-slideshow";
        public const string StylesSlideshowCaption = "styles-slideshow-caption";
        public const string StylesSlideshowContainer = "styles-slideshow-container";
        public const string StylesSlideshowTitle = "styles-slideshow-title";
        public const string StylesSourceList = "styles-source-list";
        public const string StylesSourceListItem = "styles-source-list-item";
        public const string StylesSourceTarget = "styles-source-target";
        public const string StylesSources = "styles-sources";
        public const string StylesSup = "styles-sup";
        public const string StylesSurnameIndexGroup = "styles-surname-index-group";
        public const string StylesSurnameList = "styles-surname-list";
        public const string StylesSurnameListNames = "styles-surname-list-names";
        public const string StylesTagsetPanels = "styles-tagset-panels";
        public const string StylesUser = "styles-user";
        /// <summary>
        /// TagType, TagTypeAlias, TagTypes and Tags order as "tag-type", "tag-type-alias",
        /// "tag-types", "tags". At each step a hyphen at the point of difference sorts before s.
        /// </summary>
        public const string TagType = "tag-type";
        public const string TagTypeAlias = "tag-type-alias";
        public const string TagTypes = "tag-types";
        public const string Tags = "tags";
        /// <summary>
        /// Theme is the root of the keys that follow, each "theme-" plus one or more segments; for
        /// example ThemeSansSerifText gives "theme-sans-serif-text".
        /// </summary>
        public const string Theme = "theme";
        public const string ThemeAccent = "theme-accent";
        public const string ThemeBackcolor = "theme-backcolor";
        public const string ThemeBodyText = "theme-body-text";
        public const string ThemeChart = "theme-chart";
        public const string ThemeCredit = "theme-credit";
        public const string ThemeHeadingText = "theme-heading-text";
        public const string ThemeMenu = "theme-menu";
        public const string ThemeProperties = "theme-properties";
        public const string ThemeSansSerifText = "theme-sans-serif-text";
        public const string ThemeSlideshow = "theme-slideshow";
        public const string Tmg = "tmg";
        /// <summary>
        /// UI is not split between its two capitals; its value is the single lowercase "ui", not
        /// "u-i". It sorts before "user-items" because i precedes s.
        /// </summary>
        public const string UI = "ui";
        public const string UserItems = "user-items";
        public const string UserStyle = "user-style";
        /// <summary>
        /// The wizard keys run to the end of the class. WizardAddLopAncestors through
        /// WizardAddLopLateDeath share "wizard-add-lop-", and the bare root "wizards" comes last
        /// because the hyphen of "wizard-" sorts before its s.
        /// </summary>
        public const string WizardAddDescendant = "wizard-add-descendant";
        public const string WizardAddDynPed = "wizard-add-dyn-ped";
        public const string WizardAddLopAncestors = "wizard-add-lop-ancestors";
        public const string WizardAddLopDescendants = "wizard-add-lop-descendants";
        public const string WizardAddLopEarlyDeath = "wizard-add-lop-early-death";
        public const string WizardAddLopEarlyMarriage = "wizard-add-lop-early-marriage";
        public const string WizardAddLopLateDeath = "wizard-add-lop-late-death";
        public const string WizardAddMenubarLink = "wizard-add-menubar-link";
        public const string WizardAddPedigree = "wizard-add-pedigree";
        public const string WizardChartDescendantOptions = "wizard-chart-descendant-options";
        /// <summary>
        /// "wizard-chart-dyn-ped-id" and "wizard-chart-dyn-ped-options" come before
        /// "wizard-chart-options" because "dyn" sorts before "options" in the segment after
        /// "wizard-chart-".
        /// </summary>
        public const string WizardChartDynPedId = "wizard-chart-dyn-ped-id";
        public const string WizardChartDynPedOptions = "wizard-chart-dyn-ped-options";
        public const string WizardChartOptions = "wizard-chart-options";
        public const string WizardChartPedigreeOptions = "wizard-chart-pedigree-options";
        public const string WizardChartSubject = "wizard-chart-subject";
        public const string WizardChartTitle = "wizard-chart-title";
        public const string WizardChartType = "wizard-chart-type";
        public const string WizardConfirm = "wizard-confirm";
        public const string WizardLinkProperties = "wizard-link-properties";
        public const string WizardLopAgeYear = "wizard-lop-age-year";
        public const string WizardLopAncestorOptions = "wizard-lop-ancestor-options";
        public const string WizardLopDescendantOptions = "wizard-lop-descendant-options";
        public const string Wizards = "wizards";
    }
}
