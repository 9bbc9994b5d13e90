/*
 * Gathers the names of item settings as string constants in one static class, together with the
 * fixed word values that several of those settings take. Each setting name is "item." followed by
 * a hyphenated word. A value constant is named after its setting plus an underscore, so Align_Left
 * belongs with Align. The values carry no prefix and repeat across settings, so a value string
 * only has meaning next to the setting it was read for. No method lives here. C# copies a const
 * string into each place that uses it, so editing a literal changes the text every reference gets,
 * while renaming an identifier changes nothing at run time.
 */
namespace PropertyKeys {
  // ki = requires Indexing
  // ks = kind script
  // kt = kind text

  static class Item {
    public const string AccessKey = "item.access-key"; // ks
    public const string AddOnChartLinks = "item.add-on-chart-links"; // ki
    public const string AddPrimaryBirthDeath = "item.add-primary-birth-death"; // ki
    /// <summary>
    /// Three separate names share a stem here: "item.add-reference" is a prefix of
    /// "item.add-references", which is in turn a prefix of "item.add-references-off". Any lookup
    /// that matched by prefix instead of by whole string would confuse them.
    /// </summary>
    public const string AddReference = "item.add-reference"; // ki
    public const string AddReferences = "item.add-references"; // ki
    /// <summary>
    /// PageSizes has a name with the same tail, "page-sizes.add-references-off", and only the
    /// different prefix keeps the two strings apart.
    /// </summary>
    public const string AddReferencesOff = "item.add-references-off"; // ki
    public const string AddSpouseReferences = "item.add-spouse-references"; // ki
    /// <summary>
    /// The value constants below hold inline, left, center and right. AlignCenter and AlignInline
    /// further down are setting names of their own, not values of this one.
    /// </summary>
    public const string Align = "item.align"; // c, i, a, o
    public const string Align_Inline = "inline";
    public const string Align_Left = "left";
    public const string Align_Center = "center";
    public const string Align_Right = "right";
    public const string AlignCenter = "item.align-center"; // kt ig
    public const string AlignInline = "item.align-inline"; // kt ig
    public const string AllowTextCodes = "item.allow-text-codes"; // kt
    public const string AltAttribute = "item.alt-attribute"; // ki
    public const string AnchorName = "item.anchor-name"; // ki
    public const string BodyRemoveLeadingWhitespace = "item.body-remove-leading-whitespace"; // ki
    public const string BodySelectPriority = "item.body-select-priority"; // ki
    /// <summary>
    /// The three box-chart format names differ from DateFormat, LifespanFormat and NameFormat below
    /// only by the "box-chart-" infix, so "item.box-chart-date-format" and "item.date-format" are
    /// two different settings.
    /// </summary>
    public const string BoxChartDateFormat = "item.box-chart-date-format"; // i k st
    public const string BoxChartLifespanFormat = "item.box-chart-lifespan-format"; // i k st
    public const string BoxChartNameFormat = "item.box-chart-name-format"; // i k st
    public const string Caption = "item.caption"; // ki
    /// <summary>
    /// Singular and plural differ by one letter: "item.card-list-value" here and
    /// "item.card-list-values" on the next line are two different names, and in this class only the
    /// plural one has value constants after it.
    /// </summary>
    public const string CardListValue = "item.card-list-value"; // ki
    /// <summary>
    /// Thirty-three value constants follow, from "age" to "year". Several are a base word plus a
    /// suffix, such as "place", "place2" and "place3", or "principals" beside "other-principals",
    /// "other-principals-nrl" and "other-principals-orp", and each is a separate value that is
    /// compared whole.
    /// </summary>
    public const string CardListValues = "item.card-list-values"; // c i k st
    public const string CardListValues_Age = "age"; // v
    public const string CardListValues_AgeText = "age-text"; // v
    public const string CardListValues_AgeTorc = "age-torc"; // v
    public const string CardListValues_Citations = "citations"; // v
    public const string CardListValues_Date = "date"; // v
    public const string CardListValues_Exhibits = "exhibits"; // v
    public const string CardListValues_ExhibitsEmbedded = "exhibits-embedded"; // v
    public const string CardListValues_ExhibitsLinked = "exhibits-linked"; // v
    public const string CardListValues_Label = "label"; // v
    public const string CardListValues_LabelOrRole = "label-or-role"; // v
    public const string CardListValues_Manual = "manual"; // v
    public const string CardListValues_Memo = "memo"; // v
    public const string CardListValues_NameTag = "name-tag"; // v
    public const string CardListValues_People = "people"; // v
    public const string CardListValues_OtherPeople = "other-people"; // v
    public const string CardListValues_Principal = "principal"; // v
    public const string CardListValues_OtherPrincipal = "other-principal"; // v
    public const string CardListValues_OtherPrincipalImage = "other-principal-image"; // v
    public const string CardListValues_Principals = "principals"; // v
    public const string CardListValues_OtherPrincipals = "other-principals"; // v
    public const string CardListValues_OtherPrincipalsNrl = "other-principals-nrl"; // v
    public const string CardListValues_OtherPrincipalsOrp = "other-principals-orp"; // v
    public const string CardListValues_Place = "place"; // v
    public const string CardListValues_Place2 = "place2"; // v
    public const string CardListValues_Place3 = "place3"; // v
    public const string CardListValues_Role = "role"; // v
    public const string CardListValues_Sentence = "sentence"; // v
    public const string CardListValues_Spouse = "spouse"; // v
    public const string CardListValues_SpouseWithPicture = "spouse-with-picture"; // v
    public const string CardListValues_TagNote = "tag-note"; // v
    public const string CardListValues_TagText = "tag-text"; // v
    public const string CardListValues_WitnessRole = "witness-role"; // v
    public const string CardListValues_Year = "year"; // v
    /// <summary>
    /// Clear's values none, left, right and both are four of the keywords of the CSS clear
    /// property. "left" and "right" are also the strings of Align_Left and Align_Right, and
    /// ClearBoth below is a setting name, not a value.
    /// </summary>
    public const string Clear = "item.clear"; // c, i, a, o
    public const string Clear_None = "none";
    public const string Clear_Left = "left";
    public const string Clear_Right = "right";
    public const string Clear_Both = "both";
    public const string ClearBoth = "item.clear-both"; // kt ig
    public const string CssClass = "item.css-class"; // ki
    public const string DateFormat = "item.date-format"; // i k st
    public const string Description = "item.description"; // ki
    public const string DescriptionHtml = "item.description-html"; // ki
    public const string DynPedGenerations = "item.dyn-ped-generations"; // ki
    public const string Enabled = "item.enabled"; // ks
    public const string Filename = "item.filename"; // ki
    /// <summary>
    /// The six values are the HTML heading element names h1 through h6, so each value string is
    /// itself a tag name.
    /// </summary>
    public const string HeadingLevel = "item.heading-level"; // ki
    public const string HeadingLevel_H1 = "h1";
    public const string HeadingLevel_H2 = "h2";
    public const string HeadingLevel_H3 = "h3";
    public const string HeadingLevel_H4 = "h4";
    public const string HeadingLevel_H5 = "h5";
    public const string HeadingLevel_H6 = "h6";
    public const string Height = "item.height"; // ki
    public const string Id = "item.id"; // ki
    public const string Image = "item.image"; // ki
    public const string ImageCaption = "item.image-caption"; // ki
    public const string IncludeCitations = "item.include-citations"; // ki
    public const string IncludeExhibits = "item.include-exhibits"; // ki
    public const string LifespanFormat = "item.lifespan-format"; // i k st
    /// <summary>
    /// The four values div, dl, ol and ul are HTML element names: a generic block, a description
    /// list, an ordered list and an unordered list.
    /// </summary>
    public const string ListType = "item.list-type";
    public const string ListType_Div = "div";
    public const string ListType_Dl = "dl";
    public const string ListType_Ol = "ol";
    public const string ListType_Ul = "ul";
    public const string MainContent = "item.main-content"; // ki
    public const string MaxGeneration = "item.max-generation"; // ki
    /// <summary>
    /// Of the eight menu values, four end in "bottom" (top-bottom, menubar-bottom, sidemenu-bottom
    /// and bottom), and "top" is also the start of "top-bottom". Telling them apart therefore takes
    /// an exact match on the whole string.
    /// </summary>
    public const string Menu = "item.menu"; // ki
    public const string Menu_None = "none";
    public const string Menu_Top = "top";
    public const string Menu_TopBottom = "top-bottom";
    public const string Menu_Menubar = "menubar";
    public const string Menu_MenubarBottom = "menubar-bottom";
    public const string Menu_Sidemenu = "sidemenu";
    public const string Menu_SidemenuBottom = "sidemenu-bottom";
    public const string Menu_Bottom = "bottom";
    public const string MinGeneration = "item.min-generation"; // ki
    public const string NameFormat = "item.name-format"; // i k st
    /// <summary>
    /// Item's name-index and surname-index names have twins in PageSizes, for instance
    /// "item.name-index-reserve" beside "page-sizes.name-index-reserve". The same holds for
    /// names-per-index-page and surnames-per-page, and only the prefix separates each pair.
    /// </summary>
    public const string NameIndexReserve = "item.name-index-reserve"; // ki
    public const string NamesPerIndexPage = "item.names-per-index-page"; // ki
    public const string NewParagraph = "item.new-paragraph"; // ki
    public const string PageBreak = "item.page-break"; // ki
    public const string PageSection = "item.page-section";
    public const string PageSection_Content = "content";
    public const string PageSection_Sidebar = "sidebar";
    public const string PageSection_Extra = "extra";
    public const string PageSection_Header = "header";
    public const string PageSection_Footer = "footer";
    /// <summary>
    /// Each Pageset value equals the prefix used by a class of page-set names. "pageset-chartpage"
    /// is the text before the dot in every PagesetChartpage key, and "pageset-custom1" plays the
    /// same part for PagesetCustom1.
    /// </summary>
    public const string Pageset = "item.pageset"; // ki
    public const string Pageset_PagesetMainpage = "pageset-mainpage";
    public const string Pageset_PagesetUserpage = "pageset-userpage";
    public const string Pageset_PagesetChartpage = "pageset-chartpage";
    public const string Pageset_PagesetCustom1 = "pageset-custom1";
    public const string Pageset_PagesetCustom2 = "pageset-custom2";
    public const string PanelSelectPriority = "item.panel-select-priority"; // ki
    /// <summary>
    /// The three list styles differ only in their first word (comma, row or semi), each followed by
    /// "-separated".
    /// </summary>
    public const string PeListType = "item.pe-list-type";
    public const string PeListType_CommaSeparated = "comma-separated";
    public const string PeListType_RowSeparated = "row-separated";
    public const string PeListType_SemiSeparated = "semi-separated";
    public const string PeNewContainer = "item.pe-new-container"; // ki
    /// <summary>
    /// "by-birth" is the leading part of "by-birth-desc", so the two sort values are distinct only
    /// under a whole-string comparison.
    /// </summary>
    public const string PeopleSort = "item.people-sort";
    public const string PeopleSort_ByBirth = "by-birth";
    public const string PeopleSort_ByBirthDesc = "by-birth-desc";
    public const string PeopleSort_ById = "by-id";
    public const string PeopleSort_ByLastEdited = "by-last-edited";
    public const string PeopleSort_ByName = "by-name";
    /// <summary>
    /// The four prefix values are none, attribute, idno and manual. PersonPrefixAttribute and
    /// PersonPrefixTemplate below are separate setting names that sit beside this one; they are not
    /// values of it.
    /// </summary>
    public const string PersonPrefix = "item.person-prefix";
    public const string PersonPrefix_None = "none";
    public const string PersonPrefix_Attribute = "attribute";
    public const string PersonPrefix_Idno = "idno";
    public const string PersonPrefix_Manual = "manual";
    public const string PersonPrefixAttribute = "item.person-prefix-attribute"; // ki
    public const string PersonPrefixTemplate = "item.person-prefix-template"; // ki
    public const string Picklist = "item.picklist"; // ki
    public const string PlaceLinks = "item.place-links"; // ki
    public const string Progenitor = "item.progenitor"; // ki
    public const string ProgenitorPicklist = "item.progenitor-picklist"; // ki
    public const string RemoveLeadingWhitespace = "item.remove-leading-whitespace"; // ki
    /// <summary>
    /// The two location values are the names of the HTML head and body elements.
    /// </summary>
    public const string ScriptLocation = "item.script-location";
    public const string ScriptLocation_Head = "head";
    public const string ScriptLocation_Body = "body";
    public const string Separator = "item.separator"; // ki
    public const string ShowLifespan = "item.show-lifespan"; // ki
    public const string ShowLightbox = "item.show-lightbox"; // ki
    public const string ShowTitle = "item.show-title"; // ki
    public const string SourceTemplate = "item.source-template";
    public const string SourceTemplate_Full = "full";
    public const string SourceTemplate_Short = "short";
    public const string SourceTemplate_Bibliography = "bibliography";
    public const string Subject = "item.subject"; // ki
    public const string SubjectPicklist = "item.subject-picklist"; // ki
    public const string SurnameIndexReserve = "item.surname-index-reserve"; // ki
    public const string SurnamesPerPage = "item.surnames-per-page"; // ki
    public const string TagFilterEventList = "item.tag-filter-event-list"; // ki
    public const string TagFilterExcludeBody = "item.tag-filter-exclude-body"; // ki
    public const string TagFilterExcludePanel = "item.tag-filter-exclude-panel"; // ki
    public const string TagFilterMaxTags = "item.tag-filter-max-tags"; // ki
    public const string TagFilterMinTags = "item.tag-filter-min-tags"; // ki
    public const string TagFilterNameList = "item.tag-filter-name-list"; // ki
    /// <summary>
    /// These three values are the same strings as ItemGalleryExhibits.PersonPrimary_Both,
    /// PersonPrimary_PrimaryOnly and PersonPrimary_NotPrimary, so a value read for either setting
    /// looks the same.
    /// </summary>
    public const string TagFilterPrimary = "item.tag-filter-primary";
    public const string TagFilterPrimary_Both = "both";
    public const string TagFilterPrimary_PrimaryOnly = "primary-only";
    public const string TagFilterPrimary_NotPrimary = "not-primary";
    public const string TagFilterTagList = "item.tag-filter-tag-list"; // ki
    public const string TagFilterType = "item.tag-filter-type";
    public const string TagFilterType_All = "all";
    public const string TagFilterType_BmdbOnly = "bmdb-only";
    public const string TagFilterType_Selected = "selected";
    /// <summary>
    /// "both" appears here a third time, after TagFilterPrimary_Both and Clear_Both, while the
    /// other two values each name one side: principal-only and witness-only.
    /// </summary>
    public const string TagFilterWitnessed = "item.tag-filter-witnessed";
    public const string TagFilterWitnessed_Both = "both";
    public const string TagFilterWitnessed_PrincipalOnly = "principal-only";
    public const string TagFilterWitnessed_WitnessOnly = "witness-only";
    /// <summary>
    /// Every sort order ends in "date": by-date alone, or date after a tag group or a tag label.
    /// </summary>
    public const string TagSetSort = "item.tag-set-sort";
    public const string TagSetSort_ByDate = "by-date";
    public const string TagSetSort_ByTagGroupAndDate = "by-tag-group-and-date";
    public const string TagSetSort_ByTagLabelAndDate = "by-tag-label-and-date";
    /// <summary>
    /// Text, TextComparand, TextOnly and TextOperators all start with "item.text", and
    /// TextOperators is the only one of them with value constants.
    /// </summary>
    public const string Text = "item.text"; // ki
    public const string TextComparand = "item.text-comparand"; // ki
    public const string TextOnly = "item.text-only"; // ki
    /// <summary>
    /// The operators come in six pairs, each with a "not-" form (equals, empty, starts-with,
    /// contains, matches, ends-with), plus no-filter, for thirteen values in all.
    /// </summary>
    public const string TextOperators = "item.text-operators";
    // matches constant values in TextFilterManager.SearchMethod
    public const string TextOperators_NoFilter = "no-filter";
    public const string TextOperators_Equals = "equals";
    public const string TextOperators_NotEquals = "not-equals";
    public const string TextOperators_Empty = "empty";
    public const string TextOperators_NotEmpty = "not-empty";
    public const string TextOperators_StartsWith = "starts-with";
    public const string TextOperators_NotStartsWith = "not-starts-with";
    public const string TextOperators_Contains = "contains";
    public const string TextOperators_NotContains = "not-contains";
    public const string TextOperators_Matches = "matches";
    public const string TextOperators_NotMatches = "not-matches";
    public const string TextOperators_EndsWith = "ends-with";
    public const string TextOperators_NotEndsWith = "not-ends-with";
    public const string ThumbnailHeight = "item.thumbnail-height"; // ki
    /// <summary>
    /// ThumbnailHeight and ThumbnailWidth, on either side of this name, are settings of their own.
    /// This one has two value constants, none and thumbnail.
    /// </summary>
    public const string ThumbnailOption = "item.thumbnail-option";
    public const string ThumbnailOption_None = "none";
    public const string ThumbnailOption_Thumbnail = "thumbnail";
    public const string ThumbnailWidth = "item.thumbnail-width"; // ki
    /// <summary>
    /// Title, TitleAttribute and TitleViewonly are three names whose strings all start with
    /// "item.title", so only an exact comparison separates them.
    /// </summary>
    public const string Title = "item.title"; // ki
    public const string TitleAttribute = "item.title-attribute"; // ki
    public const string TitleViewonly = "item.title-viewonly"; // ki
    public const string Url = "item.url"; // ki
    public const string UrlFixed = "item.url-fixed"; // ki
    public const string UseEmbeddedCaption = "item.use-embedded-caption"; // ki
    public const string UserFolder = "item.user-folder"; // ki
    public const string Width = "item.width"; // ki
  }
}
