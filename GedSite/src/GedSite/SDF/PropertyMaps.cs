/*
 * Holds the lookup tables that translate ss settings, keyed as Section.Property, into gs keys and
 * values, along with the helpers that apply them. The constructor takes the ss value dictionary
 * that every lookup reads. Each table is built per instance by a static factory method in a field
 * initializer and is exposed as a live dictionary. GetSimplePropertyValueBySS and
 * GetSimplePropertyValueByGS read one value, cut a suffix such as :Invert, :EnumMap:, :LanguageMap
 * or :AppendIsOne from the mapped key, and apply the matching transform through TransformEnum or
 * TransformLanguage. LogPropertyWarnings checks the table of unconverted properties against the ss
 * values and an XML settings document, and its only output is log warnings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using CalnoVia.Scripting;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.SDF;

/// <summary>
/// Instance state is the caller's ss value dictionary plus freshly built tables. No code here
/// writes to any dictionary, so every result depends only on the tables and on what the caller
/// placed in ssValues.
/// </summary>
internal sealed class PropertyMaps
{
    /// <summary>
    /// Key prefixes found in ss setting names. Every key in SsCssClassMap starts with
    /// kSystemStylePrefix. Every key in ThemePropertyMap starts with kThemePrefix, followed by the
    /// theme name and the property, as in Theme-Simple Blue-theme.footer-text-color.
    /// </summary>
    public const string kMasterTagPrefix = "master-tags-";
    public const string kSystemStylePrefix = "System-system-";
    public const string kThemePrefix = "Theme-";
    public const string kUserStylePrefix = "User-user-";

    /// <summary>
    /// Names of child values inside settings items. kPropertyEnabled is the child that
    /// WarnIfFlagEvents reads to find enabled Flag Events items.
    /// </summary>
    public const string kPropertyAccentPosition = "accent-position";
    public const string kPropertyBoxDateFormat = "box-date-format";
    public const string kPropertyBoxHeight = "box-height";
    public const string kPropertyBoxLifespanFormat = "box-lifespan-format";
    public const string kPropertyBoxWidth = "box-width";
    public const string kPropertyClass = "class";
    public const string kPropertyClear = "clear";
    public const string kPropertyConnectorWidth = "connector-width";
    public const string kPropertyConnectorOffset = "connector-offset";
    public const string kPropertyDateFormat = "date-format";
    public const string kPropertyDescription = "description";
    public const string kPropertyEnabled = "enabled";
    public const string kPropertyGenerations = "generations";
    public const string kPropertyIncludeChildless = "include-childless";
    public const string kPropertyIncludeMarriageDate = "include-marriage-date";
    public const string kPropertyIncludeSpouses = "include-spouses";
    public const string kPropertyLegendPosition = "legend-position";
    public const string kPropertyLevel = "level";
    public const string kPropertyMenu = "menu";
    public const string kPropertyNameFormat = "name-format";
    public const string kPropertyNameOption = "name-option";
    public const string kPropertyOnChartLinks = "on-chart-links";
    public const string kPropertyPageSection = "ps";
    public const string kPropertyRowLeading = "row-leading";
    public const string kPropertySpouseLink = "spouse-link";
    public const string kPropertySuppressDuplicates = "suppress-duplicates";
    public const string kPropertyThumbHeight = "thumb-height";
    public const string kPropertyShowTitle = "show-title";
    public const string kPropertySubjectId = "subjectid";
    public const string kPropertyText = "text";
    public const string kPropertyThumbWidth = "thumb-width";
    public const string kPropertyTitle = "title";
    public const string kPropertyUrl = "url";
    public const string kPropertyUseChartColors = "use-chart-colors";
    public const string kPropertyUseSpouseStyle = "use-spouse-style";

    /// <summary>
    /// Every enum table uses one format: display labels alternate with stored values, separated by
    /// colons, so neither a label nor a value can contain a colon. TransformEnum matches the label
    /// at each even index and returns the part after it. TransformEnumIndex treats its input as a
    /// pair number instead.
    /// </summary>
    public const string kAlignmentChoices = "Inline:inline:Left:left:Center:center:Right:right";
    public const string kButtonFormatEnums = "Icon:icon:Text:text:Icon and Text:icon-and-text";
    public const string kClearChoiceEnums = "Both:both:Left:left:Right:right:None:none";
    public const string kComparisonOperatorEnums = "Contains:contains:Does Not Contain:not-contains:Equals:equals:Does Not Equal:not-equals:Is Empty:empty:Is Not Empty:not-empty";
    /// <summary>
    /// A stored value can hold several space-separated keywords, as in date place memo. Different
    /// labels can share one value, such as Tag Label and Tag Abbreviation, so going from a value
    /// back to a label is not one-to-one.
    /// </summary>
    public const string kContentKeywordEnums = "Tag Label:label:Tag Abbreviation:label:Role:role:Witness Role:witness-role:Label and Role:label role:Role and Label:role label:Label and Witness Role:label witness-role:Witness Role and Label:witness-role label:Label or Role:label-or-role:Tag Abbreviation and Role:label role:Subject:subject:People:people:Other People:other-people:Principal:principal:Other Principal:other-principal:Date:date:Date and Place:date place:Date and Memo:date memo:Date, Place and Memo:date place memo:Year:year:Year and Place:year place:Year and Memo:year memo:Year, Place and Memo:year place memo:Place:place:Place and Memo:place memo:Memo:memo:Memo or Witness Memo:memo:Use sentence:sentence";
    public const string kPersonFieldEnums = "Name:name:Given Name:given:Surname:surname:Gender:gender:Father:father:Mother:mother:Birth Date:date-birth:Birth Year:year-birth:Death Date:date-death:Death Year:year-death:Last Edited:date-last-edited";
    public const string kExhibitEmbedLinkIgnoreEnums = "Embed:embed:Link:link:Ignore:ignore";
    public const string kExhibitLinkIgnoreEnums = "Link:link:Ignore:ignore";
    public const string kExhibitSortEnums = "None:none:Exhibit Topic:short-title";
    /// <summary>
    /// Here both labels and stored values contain spaces. Narrative and Two Columns Classic store
    /// the same value as Narration and Two Columns, so the transform merges each pair of labels.
    /// </summary>
    public const string kFormatEnums = "Bullets:Bullets:Bullets Unlabeled:Bullets Unlabeled:Narration:Narration:Narrative:Narration:Three Columns Classic:Three Columns:Three Columns:Three Columns:Two Columns Classic:Two Columns:Two Columns:Two Columns";
    public const string kHeadingFormatEnums = "Family N ...:family-n:Children of ...:children-of";
    public const string kLegendPosEnums = "None:none:Top:top:Top, Bottom:top-bottom:Bottom:bottom";
    /// <summary>
    /// In this table both sides are format patterns: for example, the label (date - date) becomes
    /// (birth - death). The Dates entries in PropertyToGs repeat this same list after :EnumMap:.
    /// </summary>
    public const string kLifespanFormatEnums = "bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)";
    public const string kListTypeEnums = "Definition List:dl:Ordered List:ol:Unordered List:ul";
    /// <summary>
    /// SubMenu and None both store none. TransformEnumIndex on pair 7 reads part 15, pair 8 reads
    /// part 17, and both return none.
    /// </summary>
    public const string kMenuChoiceEnums = "Top:top:Top, Bottom:top-bottom:MenuBar:menubar:MenuBar, Bottom:menubar-bottom:SideBar:sidemenu:SideBar, Bottom:sidemenu-bottom:Bottom:bottom:SubMenu:none:None:none";
    public const string kNameLinkEnums = "First reference to person:first-reference:All references to person:all-references";
    public const string kNameOptionEnums = "Full Name:full:Name (Middle Initials):middle-initials:Surname Only:surname-only";
    public const string kPageSectionEnums = "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer";
    public const string kPeopleSortEnums = "By Name:by-name:By ID:by-id";
    public const string kPeriodParenEnums = "Period Before:before:Period After:after";
    /// <summary>
    /// Labels here carry a level prefix such as L3 -, and the stored value is the bare part name;
    /// TransformEnum needs the full label text to match.
    /// </summary>
    public const string kPlacePartEnums = "L1 - Addressee|:Addressee:L2 - Detail:Deatail:L3 - City:City:L4 - County:County:L5 - State:State:L6 - Country:Country:L7 - Postal Code:Postal:L8 - Phone:Phone:L9 - Temple:Temple";
    public const string kPrimaryChoiceEnums = "Both:both:Primary Only:primary-only:Not Primary:not-primary";
    public const string kSpousesEnums = "All Spouses:all-spouses:Spouses with Children:spouses-with-children";
    public const string kTagFilterTypeEnums = "All:all:BMDB Only:bmdb-only:Selected:selected";
    public const string kTagGroupTypeEnums = "Block Panel:pe-item-tag-set-blocks:Body:pe-item-tag-set-body:List Panel:pe-item-tag-set-list:Narrative Panel:pe-item-tag-set-narrative:No Output:pe-item-tag-set-no-output:Table Panel:pe-item-tag-set-table";
    public const string kTagSetSortEnums = "By Date:by-date:By Tag Group and Date:by-tag-group-and-date";
    public const string kWitnessedChoiceEnums = "Both:both:Witnessed Only:witness-only:Principal Only:principal-only";
    /// <summary>
    /// Maps short image labels to CSS class lists. The spi entry yields two class names separated
    /// by a space, while the other entries yield one each.
    /// </summary>
    public const string kCssClassEnums = "spi:gs-img gs-img-spi:spileft:gs-img-left:spicenter:gs-img-center:spiright:gs-img-right";

    /// <summary>
    /// Suffixes appended to mapping values in PropertyToGs and PropertyFromSs that select a
    /// transform. kPostfixEnumMap ends with a colon because the enum table follows it directly, so
    /// the table's first label starts right after it.
    /// </summary>
    private const string kPostfixAppendIsOne = ":AppendIsOne";
    private const string kPostfixInvert = ":Invert";
    private const string kPostfixEnumMap = ":EnumMap:";
    private const string kPostfixLanguageMap = ":LanguageMap";
    /// <summary>
    /// Used as a mapping value in PropertyToGs and SsCssClassMap in place of a target key, marking
    /// entries that have no gs counterpart.
    /// </summary>
    public const string kSignalIgnore = "Ignore";
    /// <summary>
    /// Values in the bad-properties table that choose which check LogPropertyWarnings applies.
    /// kSignalStringsProperty is matched as a prefix of the value; the other signals must match
    /// exactly and case-sensitively.
    /// </summary>
    private const string kSignalCheckedNotImplemented = "CheckedNotImplemented";
    private const string kSignalNotEmptyWarning = "NotEmptyWarning";
    private const string kSignalNotNoneWarning = "NotNoneWarning";
    private const string kSignalStringsProperty = "strings-";
    private const string kSignalVirtualWitness = "VirtualWitnessEnabled";
    /// <summary>
    /// The caller's ss values, read with keys of the Section.Property form used throughout these
    /// tables. The constructor stores the reference, so any change the caller later makes to the
    /// dictionary is seen by every lookup here.
    /// </summary>
    private readonly Dictionary<string, string> _ssValues;
    private readonly Dictionary<string, string> _gsValues;

    /// <summary>
    /// Each initializer calls a static factory, so every instance builds new tables before the
    /// constructor body runs. Changing one instance's table through its accessor leaves other
    /// instances untouched.
    /// </summary>
    private HashSet<string> _ignoredSections = GetIgnoreddSections();
    private HashSet<string> _completedSections = GetCompletedSections();
    private Dictionary<string, string> _badProperties = GetBadProperties();
    private Dictionary<string, string> _languageMap = GetLanguageMap();
    private Dictionary<string, string> _pagesetSectionsMap = GetPagesetSectionsMap();
    private Dictionary<string, string> _propertyFromSs = GetPropertyFromSS();
    private Dictionary<string, string> _propertyToGs = GetPropertyToGS();
    private Dictionary<string, string> _scriptPropertiesMap = GetScriptPropertiesMap();
    private Dictionary<string, string> _scriptsMap = GetScriptsMap();
    private Dictionary<string, string> _ssCssClassMap = GetCssClassMap();
    private Dictionary<string, string> _ssItemToGsItem = GetUserItemKeys();
    private Dictionary<string, string> _staticTextMap = GetStaticTextMap();
    private Dictionary<string, string> _themePropertyMap = GetThemePropertyMap();
    private Dictionary<string, string> _themesMap = GetThemesMap();

    /// <summary>
    /// ssValues must not be null, because the lookups and LogPropertyWarnings read it without a
    /// check.
    /// </summary>
    public PropertyMaps(Dictionary<string, string> ssValues, Dictionary<string, string> gsValues)
    {
        _ssValues = ssValues;
        _gsValues = gsValues;
    }

    /// <summary>
    /// Accessors return the live collections, not copies, so a caller that adds or removes entries
    /// changes what later calls on this instance see. IgnoredSections compares case-insensitively.
    /// The dictionaries use the default case-sensitive comparer.
    /// </summary>
    public HashSet<string> IgnoredSections { get { return _ignoredSections; } }
    public Dictionary<string, string> LanguageMap { get { return _languageMap; } }
    public Dictionary<string, string> PagesetSectionsMap { get { return _pagesetSectionsMap; } }
    public Dictionary<string, string> PropertyFromSs { get { return _propertyFromSs; } }
    public Dictionary<string, string> PropertyToGs { get { return _propertyToGs; } }
    public Dictionary<string, string> ScriptPropertiesMap { get { return _scriptPropertiesMap; } }
    public Dictionary<string, string> ScriptsMap { get { return _scriptsMap; } }
    public Dictionary<string, string> SsCssClassMap { get { return _ssCssClassMap; } }
    public Dictionary<string, string> SsItemToGsItem { get { return _ssItemToGsItem; } }
    public Dictionary<string, string> StaticTextMap { get { return _staticTextMap; } }
    public Dictionary<string, string> ThemePropertyMap { get { return _themePropertyMap; } }
    public Dictionary<string, string> ThemesMap { get { return _themesMap; } }

    private static readonly char[] _commentEnders = ['\t', '\r', '\n'];

    /// <summary>
    /// Maps one ss property to its gs key, where gsKey is a PropertyToGs mapping value. The suffix
    /// is cut from gsKey first, the value is then read by ssKey, and at most one transform runs.
    /// Example: ssKey Language.Site Language with gsKey language.site-language:LanguageMap and the
    /// value English (UK) returns (language.site-language, en-gb). When ssKey has no value, the
    /// result value is null.
    /// </summary>
    public (string gsKey, string? value) GetSimplePropertyValueBySS(string ssKey, string gsKey)
    {
        string strMod = string.Empty;
        string strEnums = string.Empty;

        // EnumMap is tested before LanguageMap, and the first occurrence decides the split.
        // Everything after :EnumMap:, including any later colons, becomes the enum table. For
        // dates.subject-lifespan-format:EnumMap:bbb date, ... the key becomes
        // dates.subject-lifespan-format. This Contains test is case-sensitive.
        if (gsKey.Contains(kPostfixEnumMap))
        {
            strMod = kPostfixEnumMap;
            int nPos = gsKey.IndexOf(strMod);
            // The table starts right after the suffix's closing colon, so its first part is a
            // label and the label/value pairing stays aligned.
            strEnums = gsKey.Substring(nPos + kPostfixEnumMap.Length);
            gsKey = gsKey.Substring(0, nPos);
        }
        else if (gsKey.Contains(kPostfixLanguageMap))
        {
            // The language suffix carries no table, because TransformLanguage uses LanguageMap
            // instead.
            strMod = kPostfixLanguageMap;
            int nPos = gsKey.IndexOf(strMod);
            gsKey = gsKey.Substring(0, nPos);
        }

        // If ssKey is missing, value stays null and none of the steps below run. That includes
        // stripping :Invert, so in that case the returned gsKey still ends with :Invert.
        if (_ssValues.TryGetValue(ssKey, out var value))
        {
            // Invert is checked on the key after any EnumMap table has been removed, and it is
            // matched case-insensitively. It takes precedence over the other two transforms.
            if (gsKey.EndsWithIgnoreCase(kPostfixInvert))
            {
                // The range operator drops exactly the suffix length from the end, which leaves
                // the bare gs key.
                gsKey = gsKey[..^kPostfixInvert.Length];
                // Only the exact string 1 becomes 0; every other value, including empty, becomes
                // 1. For Database.Omit Non-Primary Parents set to 1, the result is
                // (people.show-non-primary-parents, 0).
                value = value == "1" ? "0" : "1";
            }
            else if (strMod.Equals(kPostfixEnumMap))
            {
                // No default is passed, so an unmatched label passes through unchanged. For
                // example, Publish.Upload Method set to File by File becomes file-by-file, while
                // an unknown label stays as it is.
                value = TransformEnum(value, strEnums);
            }
            else if (strMod.Equals(kPostfixLanguageMap))
            {
                // ssKey is passed only so that an unrecognized language can be named in the error
                // log.
                value = TransformLanguage(ssKey, value);
            }
        }

        return (gsKey, value);
    }

    /// <summary>
    /// The reverse of GetSimplePropertyValueBySS, driven by PropertyFromSs. gsKey is returned
    /// exactly as given, and ssKey carries both the ss property to read and its suffix. Example:
    /// gsKey notes.add-note-to-global-sentence with ssKey Memo.Add Memo to Sentence:AppendIsOne and
    /// the value Append returns (notes.add-note-to-global-sentence, 1).
    /// </summary>
    public (string gsKey, string? value) GetSimplePropertyValueByGS(string gsKey, string ssKey)
    {
        string strMod = string.Empty;
        string strEnums = string.Empty;

        // AppendIsOne must be the last suffix, and it is stripped first. In a key that carries
        // both suffixes, the EnumMap test below then sees only the table and overwrites strMod, so
        // only the enum transform runs.
        if (ssKey.EndsWithIgnoreCase(kPostfixAppendIsOne))
        {
            strMod = kPostfixAppendIsOne;
            ssKey = ssKey[..^kPostfixAppendIsOne.Length];
        }
        if (ssKey.Contains(kPostfixEnumMap))
        {
            strMod = kPostfixEnumMap;
            // The first :EnumMap: occurrence splits the key. Everything after it is the
            // label:value table, and the text before it is the ss property read below.
            int nPos = ssKey.IndexOf(strMod);
            strEnums = ssKey.Substring(nPos + kPostfixEnumMap.Length);
            ssKey = ssKey.Substring(0, nPos);
        }

        // Both format.period-paren and format.period-quote read Body Tags.Sentence Ending
        // Parenthesis, so one ss value feeds two gs keys through separate calls.
        if (_ssValues.TryGetValue(ssKey, out var value))
        {
            if (strMod.Equals(kPostfixAppendIsOne))
            {
                // Any value other than exactly Append, including empty, yields 0.
                value = value == "Append" ? "1" : "0";
            }
            else if (strMod.Equals(kPostfixEnumMap))
            {
                // exhibits.tag-document with Exhibits.Event Text set to Link yields link. A label
                // outside the table is returned as is.
                value = TransformEnum(value, strEnums);
            }
        }

        return (gsKey, value);
    }

    /// <summary>
    /// Scans the label:value table in order, and the first matching label wins. The comparison is
    /// ordinal and case-sensitive: with kNameOptionEnums, Surname Only returns surname-only, but
    /// surname only matches nothing. The table needs an even number of parts, because a match reads
    /// the part after the label.
    /// </summary>
    public static string? TransformEnum(string ssValue, string enums, string defaultValue = "")
    {
        string[] ssEnums = enums.Split(':');

        // The loop steps by two so that only labels are compared, never stored values. With
        // kFormatEnums, Narrative is found at its label slot and returns Narration.
        for (int i = 0; i < ssEnums.Length; i += 2)
        {
            if (ssEnums[i].Equals(ssValue))
            {
                return ssEnums[i + 1];
            }
        }

        // A non-empty defaultValue replaces an unmatched value. An empty default, which both
        // callers in this file use, lets the original value pass through.
        if (!defaultValue.IsNullOrEmpty())
        {
            return defaultValue;
        }

        return ssValue;
    }

    /// <summary>
    /// Treats ssValue as a zero-based pair number and returns that pair's stored value. With
    /// kLegendPosEnums, the input 2 selects parts 4 and 5 and returns top-bottom. Non-numeric,
    /// negative or out-of-range input is returned unchanged.
    /// </summary>
    public static string? TransformEnumIndex(string ssValue, string enums)
    {
        string[] ssEnums = enums.Split(':');

        // (index * 2) + 1 is the position of pair index's stored value. Requiring it to be below
        // the length also guarantees that the label at index * 2 exists. For a four-part table,
        // index 1 reads part 3, and index 2 fails the test.
        if (int.TryParse(ssValue, out var index) && index >= 0 && (index * 2) + 1 < ssEnums.Length)
        {
            return ssEnums[(index * 2) + 1];
        }

        return ssValue;
    }

    /// <summary>
    /// Looks the value up in LanguageMap by exact, case-sensitive name. English, English (U.S.) and
    /// Alternate all map to en-us.
    /// </summary>
    private string? TransformLanguage(string property, string value)
    {
        if (_languageMap.TryGetValue(value, out var lang))
        {
            return lang;
        }

        // An unknown name is logged as an error but does not throw. en-us is returned as the
        // fallback, so the gs key still gets a value.
        SdfConverter.Log.Error($"Unable to transform {property}: unrecognized TMG language '{value}'");
        return "en-us";
    }

    /// <summary>
    /// Checks each bad-properties entry against the ss values and logs one warning for each
    /// offending property. It then adds at most one summary warning for virtual witnesses and one
    /// for enabled flag events. A property absent from the ss values never warns. doc must have a
    /// root element.
    /// </summary>
    public void LogPropertyWarnings(XmlDocument doc)
    {
        // Gathers the five Enabled entries, so that a single summary line replaces five separate
        // warnings.
        bool warnVirtualWitness = false;

        foreach (var entry in _badProperties)
        {
            // Any non-empty value warns, including 0.
            if (entry.Value.Equals(kSignalNotEmptyWarning))
            {
                if (_ssValues.TryGetValue(entry.Key, out var value) && !string.IsNullOrEmpty(value))
                {
                    SdfConverter.Log.Warn(entry.Key + " is '" + value + "' is not supported");
                }
            }
            else if (entry.Value.Equals(kSignalNotNoneWarning))
            {
                if (_ssValues.TryGetValue(entry.Key, out var value) && !value.EqualsIgnoreCase("<none>"))
                {
                    SdfConverter.Log.Warn(entry.Key + " is '" + value + "' is not supported");
                }
            }
            else if (entry.Value.Equals(kSignalCheckedNotImplemented))
            {
                // Only exactly 1 warns. A checkbox stored as 0, or one that is missing, stays
                // silent.
                if (_ssValues.TryGetValue(entry.Key, out var value) && value.Equals("1"))
                {
                    SdfConverter.Log.Warn(entry.Key + " is not supported");
                }
            }
            else if (entry.Value.StartsWith(kSignalStringsProperty))
            {
                // Presence alone triggers the warning, even when the value is empty.
                // Compiler.Heading is the entry that uses this prefix.
                if (_ssValues.TryGetValue(entry.Key, out var value))
                {
                    SdfConverter.Log.Warn(entry.Key + " is configured under the Utilities > Edit Strings menu in GedSite");
                }
            }
            else if (entry.Value.Equals(kSignalVirtualWitness) && _ssValues.TryGetValue(entry.Key, out var isSet) && isSet.Equals("1"))
            {
                // Set when any one of the Enabled entries for the child, parent and spouse
                // sections is exactly 1. Later matches leave it set, so the warning below is
                // logged once.
                warnVirtualWitness = true;
            }
        }

        if (warnVirtualWitness)
        {
            SdfConverter.Log.Warn("Virtual Witnesses Section not converted; virtual witnesses are configured via checkbox properties in GedSite Tag Sets");
        }

        // Flag events are checked in the XML document rather than in the ss values, so this runs
        // whatever the bad-properties table contains.
        WarnIfFlagEvents(doc);
    }

    /// <summary>
    /// Logs at most one warning, however many Flag Events items are enabled.
    /// </summary>
    private static void WarnIfFlagEvents(XmlDocument doc)
    {
        // Selects the item children of every p element whose n child is Flag Events, under any s
        // element whose n child is Flags, at any depth. The null-forgiving operator assumes the
        // document has a root element.
        var flagElems = doc.DocumentElement!.GetNodeList("//s[n=\"Flags\"]/p[n=\"Flag Events\"]/item");
        foreach (XmlElement item in flagElems)
        {
            // Only an enabled value of exactly 1 counts. Any other value leaves the item ignored.
            if (item.GetChildValue(kPropertyEnabled, "0") == "1")
            {
                SdfConverter.Log.Warn("Flag Events present; GedSite does not support Flag Events, consider using Person Entry Attribute(s)");
                // Stopping at the first enabled item keeps the warning to one line.
                break;
            }
        }
    }

    /// <summary>
    /// Compared case-insensitively. Every section here also appears in the completed set, and the
    /// Enabled entries of five of them drive the virtual-witness warning.
    /// </summary>
    private static HashSet<string> GetIgnoreddSections()
    {
        return new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Birth of Child",
            "Date Strings 1",
            "Date Strings 2",
            "Date Strings 3",
            "Date Strings 4",
            "Death of Child",
            "Death of Parent",
            "Death of Spouse",
            "Marriage of Child",
        };
    }

    /// <summary>
    /// Case-insensitive like IgnoredSections, so an entry's letter case need not match the section
    /// name. No accessor exposes this set.
    /// </summary>
    private static HashSet<string> GetCompletedSections()
    {
        return new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Birth of Child",
            "Build",
            "Chart Pages",
            "Compiler",
            "Custom 1",
            "Custom 2",
            "Database",
            "Date Strings 1",
            "Date Strings 2",
            "Date Strings 3",
            "Date Strings 4",
            "Dates",
            "Death of Child",
            "Death of Parent",
            "Death of Spouse",
            "Default Layout",
            "Exhibits",
            "FLags",
            "Icons",
            "Image Pages",
            "Language",
            "List Pages",
            "Main Page",
            "Marriage of Child",
            "Media",
            "Memo",
            "Page Sizes",
            "Person Indexes",
            "Person Pages",
            "Place Indexes",
            "Places",
            "Publish",
            "Site",
            "Source Pages",
            "Sources",
            "Styles",
            "Surname Index",
            "User Items",
            "User Pages",
        };
    }

    /// <summary>
    /// Keys are the language names read from the ss Language settings, matched case-sensitively.
    /// Several spellings collapse to one culture code, such as the three Norwegian variants to
    /// nb-no and both UK spellings to en-gb.
    /// </summary>
    private static Dictionary<string, string> GetLanguageMap()
    {
        return new Dictionary<string, string>
        {
            { "Alternate", "en-us" },
            { "Afrikaans", "af-za" },
            { "Danish", "da-dk" },
            { "Dutch", "nl-nl" },
            { "English", "en-us" },
            { "English (U.S.)", "en-us" },
            { "English2", "en-us" },
            { "EnglishUK", "en-gb" },
            { "English (UK)", "en-gb" },
            { "Finnish", "fi-fi" },
            { "French", "fr-fr" },
            { "German", "de-de" },
            { "Italian", "it-it" },
            { "Nederlands", "nl-nl" },
            { "Norwegian", "nb-no" },
            { "Norwegia2", "nb-no" },
            { "Norwegia3", "nb-no" },
            { "Portugues", "pt-pt" },
            { "Spanish", "es-es" },
        };
    }

    /// <summary>
    /// Keyed by gs key for GetSimplePropertyValueByGS. Each value is the ss Section.Property to
    /// read, plus either an :EnumMap: table or :AppendIsOne. Two pairs of gs keys share one ss
    /// property, so one ss setting fills both keys of a pair.
    /// </summary>
    private static Dictionary<string, string> GetPropertyFromSS()
    {
        return new Dictionary<string, string>
        {
            {   "format.period-paren",
                "Body Tags.Sentence Ending Parenthesis:EnumMap:" +
                "Period Before:before:Period After:after"
            },
            {
                "format.period-quote",
                "Body Tags.Sentence Ending Parenthesis:EnumMap:" +
                "Period Before:before:Period After:after"
            },
            {
                "exhibits.personprimary-document",
                "Exhibits.Primary Person Text:EnumMap:" +
                "Link:link:Ignore:ignore"
            },
            {
                "exhibits.person-document",
                "Exhibits.Person Text:EnumMap:" +
                "Link:link:Ignore:ignore"
            },
            {
                "exhibits.tag-document",
                "Exhibits.Event Text:EnumMap:" +
                "Link:link:Ignore:ignore"
            },
            {
                "exhibits.source-document",
                "Exhibits.Source Text:EnumMap:" +
                "Link:link:Ignore:ignore"
            },
            {
                "exhibits.citation-document",
                "Exhibits.Citation Text:EnumMap:" +
                "Link:link:Ignore:ignore"
            },
            {
                "exhibits.place-document",
                "Exhibits.Place Text:EnumMap:" +
                "Link:link:Ignore:ignore"
            },
            {
                "notes.add-note-to-global-sentence" ,
                "Memo.Add Memo to Sentence:AppendIsOne"
            },
            {
                 "notes.add-note-to-local-sentence" ,
                "Memo.Add Memo to Sentence:AppendIsOne"
            },
        };
    }

    /// <summary>
    /// Keyed by ss Section.Property for GetSimplePropertyValueBySS. Each value is the gs key,
    /// optionally followed by :Invert, by :EnumMap: and its table, or by :LanguageMap. An entry
    /// mapped to kSignalIgnore has no gs key. Citation Sentence maps both Short Footnote and
    /// Bibliography to s.
    /// </summary>
    private static Dictionary<string, string> GetPropertyToGS()
    {
        return new Dictionary<string, string>
        {
            { "Build.Include Build Section", "build.enabled" },
            { "Build.Build Message", "build.message" },
            { "Build.Include Build Date", "build.inc-date" },
            { "Build.Build Date Prefix", "build.date-prefix" },
            { "Build.Include Build Time", "build.inc-time" },
            { "Build.Build Time Prefix", "build.time-prefix" },
            { "Build.Include Database Name", "build.inc-db" },
            { "Build.Database Name Prefix", "build.db-prefix" },
            { "Build.Include Person Count", "build.inc-count" },
            { "Build.Person Count Suffix", "build.count-suffix" },
            { "Build.Date", kSignalIgnore },
            { "Build.Time", kSignalIgnore },
            { "Build.Count", kSignalIgnore },
            { "Compiler.Include Compiler Section", "compiler.enabled" },
            { "Compiler.General Message Only", "compiler.message-only" },
            { "Compiler.Name", "compiler.name" },
            { "Compiler.EMail Address", "compiler.email-address" },
            { "Database.Database", "database.database" },
            { "Database.DSID", "database.dataset" },
            { "Database.Dataset", kSignalIgnore },
            { "Database.Show Excluded Data", "tmg.single-excluded" },
            { "Database.Omit SortDate-Only Birth Events", "tags.omit-sortdate-only-birth" },
            { "Database.Omit Non-Primary Parents", "people.show-non-primary-parents:Invert" },
            { "Dates.Person Date Format", "dates.person-entry-date-format" },
            { "Dates.Child Lifespan Format", "dates.person-entry-lifespan-format:EnumMap:bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)" },
            { "Dates.Subject Date Format", "dates.subject-date-format" },
            { "Dates.Subject Lifespan Format", "dates.subject-lifespan-format:EnumMap:bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)" },
            { "Dates.Spouse Date Format", "dates.family-section-date-format" },
            { "Dates.Spouse Lifespan Format", "dates.family-section-lifespan-format:EnumMap:bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)" },
            { "Dates.Index Date Format", "dates.name-index-date-format" },
            { "Dates.Index Lifespan Format", "dates.name-index-lifespan-format:EnumMap:bbb date, ddd date:b. birth, d. death:(date - date):(birth - death):(date-date):(birth-death)" },
            { "Dates.Site Activity Date Format", kSignalIgnore },
            { "Dates.Subject Lifespan Option", kSignalIgnore },
            { "Dates.Spouse Lifespan Option", kSignalIgnore },
            { "Dates.Parent Lifespan Option", kSignalIgnore },
            { "Dates.Child Date Format", kSignalIgnore },
            { "Dates.Child Lifespan Option", kSignalIgnore },
            { "Dates.Index Lifespan Option", kSignalIgnore },
            { "Exhibits.Exhibit Folder", kSignalIgnore },
            { "Exhibits.Exhibits Linked for Witnesses", kSignalIgnore },
            { "Exhibits.Include Back-Links", kSignalIgnore },
            { "Exhibits.Enable SS-IGNORE", kSignalIgnore },
            { "Exhibits.Primary Person Image", "exhibits.personprimary-image:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Other Person Images", "exhibits.person-image:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Event Images", "exhibits.tag-image:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Source Images", "exhibits.source-image:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Citation Images", "exhibits.citation-image:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Place Images", "exhibits.place-image:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Resize Embedded Images", "exhibits.resize-embedded-images" },
            { "Exhibits.Embedded Width", "exhibits.image-width" },
            { "Exhibits.Embedded Height", "exhibits.image-height" },
            { "Exhibits.Alternate Image Folder", "exhibits.alternate-folder" },
            { "Exhibits.Images from Alternate Folder Only", "exhibits.alternate-folder-only" },
            { "Exhibits.Primary Person Text", "exhibits.personprimary-text:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Person Text", "exhibits.person-text:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Event Text", "exhibits.tag-text:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Source Text", "exhibits.source-text:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Citation Text", "exhibits.citation-text:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Place Text", "exhibits.place-text:EnumMap:Embed:embed:Link:link:Ignore:ignore" },
            { "Exhibits.Primary Person Video", "exhibits.personprimary-video:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Person Video", "exhibits.person-video:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Event Video", "exhibits.tag-video:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Source Video", "exhibits.source-video:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Citation Video", "exhibits.citation-video:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Place Video", "exhibits.place-video:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Primary Person Audio", "exhibits.personprimary-audio:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Person Audio", "exhibits.person-audio:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Event Audio", "exhibits.tag-audio:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Source Audio", "exhibits.source-audio:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Citation Audio", "exhibits.citation-audio:EnumMap:Link:link:Ignore:ignore" },
            { "Exhibits.Place Audio", "exhibits.place-audio:EnumMap:Link:link:Ignore:ignore" },
            { "Language.Site Language", "language.site-language:LanguageMap" },
            { "Language.Sentence Language", "language.sentence-language:LanguageMap" },
            { "Language.Sort Sequence", kSignalIgnore },
            { "Language.HTML Character Set", kSignalIgnore },
            { "Language.Write Byte Order Mark", kSignalIgnore },
            { "Media.Add CD AutoRun Files", kSignalIgnore },
            { "Media.Use Shared Libraries", "publish.use-shared-libraries" },
            { "Media.Create GENDEX File", "gendex.gendex" },
            { "Memo.Suppress Memo", "tmg.suppress-memo" },
            { "Names.Name Link", "names.name-links:EnumMap:First reference to person:first-reference:All references to person:all-references" },
            { "Names.Show Primary Name Memo", "tmg.suppress-primary-name-memo:Invert" },
            { "Names.Subject Role Rule", kSignalIgnore },
            { "Page Sizes.People per Page", "page-sizes.people-per-page" },
            { "Page Sizes.Names per Index Page", "page-sizes.names-per-index-page" },
            { "Page Sizes.Name Index Reserve", "page-sizes.name-index-reserve" },
            { "Page Sizes.Sources per Page", "page-sizes.sources-per-page" },
            { "Page Sizes.Set Page Title to Person's Name", kSignalIgnore },
            { "Page Sizes.One Person Script", kSignalIgnore },
            { "Page Sizes.Person Page Sequence", kSignalIgnore },
            { "Page Sizes.Static Page Assignments", kSignalIgnore },
            { "Page Sizes.Use Person Page Groups", kSignalIgnore },
            { "Page Sizes.Person Pages per Group", kSignalIgnore },
            { "Page Sizes.Name Index Surname Repeat", kSignalIgnore },
            { "Page Sizes.Names per Place Index Page", kSignalIgnore },
            { "Page Sizes.Place Index Reserve", kSignalIgnore },
            { "People.Exclude Living", "people.exclude-living" },
            { "People.Limit Details for Living People", "people.limit-details" },
            { "People.PrincipalBdbIL", "people.inc-lim-princ-bdb" },
            { "People.PrincipalBdbES", "people.exc-unl-princ-bdb" },
            { "People.PrincipalBdbEL", "people.exc-lim-princ-bdb" },
            { "People.PrincipalMarrIL", "people.inc-lim-princ-marriage" },
            { "People.PrincipalMarrES", "people.exc-unl-princ-marriage" },
            { "People.PrincipalMarrEL", "people.exc-lim-princ-marriage" },
            { "People.PrincipalOtherIL", "people.inc-lim-princ-other" },
            { "People.PrincipalOtherES", "people.exc-unl-princ-other" },
            { "People.PrincipalOtherEL", "people.exc-lim-princ-other" },
            { "People.WitnessIL", "people.inc-lim-witness" },
            { "People.WitnessES", "people.exc-unl-witness" },
            { "People.WitnessEL", "people.exc-lim-witness" },
            { "People.ParentNameIL", "people.inc-lim-parent" },
            { "People.ParentNameES", "people.exc-unl-parent" },
            { "People.ParentNameEL", "people.exc-lim-parent" },
            { "People.ChildNameIL", "people.inc-lim-child" },
            { "People.ChildNameES", "people.exc-unl-child" },
            { "People.ChildNameEL", "people.exc-lim-child" },
            { "People.PersonImageIL", "people.inc-lim-prim-img" },
            { "Places.L1 - Addressee", "tmg.place-l1" },
            { "Places.L2 - Detail", "tmg.place-l2" },
            { "Places.L3 - City", "tmg.place-l3" },
            { "Places.L4 - County", "tmg.place-l4" },
            { "Places.L5 - State", "tmg.place-l5" },
            { "Places.L6 - Country", "tmg.place-l6" },
            { "Places.L7 - Zip", "tmg.place-l7" },
            { "Places.L8 - Phone", "tmg.place-l8" },
            { "Places.L9 - LatLong", "tmg.place-l9" },
            { "Places.L10 - Temple", "tmg.place-l10" },
            { "Places.Only Places with LatLong", "places.only-with-lat-long" },
            { "Places.Use Place Style", "tmg.use-place-style" },
            { "Publish.FHH Server ID", "publish.fhh-server-id" },
            { "Publish.Upload Method", "publish.upload-method:EnumMap:Compressed Archive:compressed:File by File:file-by-file" },
            { "Publish.FTP Server", "publish.ftp-server" },
            { "Publish.User Name", "publish.ftp-user" },
            { "Publish.Password", "publish.ftp-password" },
            { "Publish.SubFolder", "publish.subfolder" },
            { "Site.Bing Maps Key", "api-keys.bing-maps" },
            { "Site.Canonical Base URL", "publish.base-url" },
            { "Site.Google API Key", "api-keys.google-maps" },
            { "Site.Include SubTitle On All Pages", "main.include-subtitle" },
            { "Site.SubTitle", "main.site-subtitle" },
            { "Site.Title", "main.site-title" },
            { "Sources.Show Citations", "sources.show-citations" },
            { "Sources.Citation Sentence", "sources.citation-template:EnumMap:Full Footnote:f:Short Footnote:s:Bibliography:s:Full, then Short:f-s" },
            { "Sources.Show Citation Source Numbers", "sources.show-source-number" },
            { "Sources.Show Sources", "sources.show-sources" },
            { "Sources.Source Sentence", kSignalIgnore },
            { "Sources.Full Footnote Name Format", kSignalIgnore },
            { "Sources.Short Footnote Name Format", kSignalIgnore },
            { "Sources.Bibliography Name Format", kSignalIgnore },
            { "Sources.Script EMail Addresses", kSignalIgnore },
            { "Sources.Truncate Long URLs", kSignalIgnore },
        };
    }

    /// <summary>
    /// Properties that have no mapping but still need a warning. Each value is a signal constant,
    /// or a name starting with strings-, and it picks the check that LogPropertyWarnings applies.
    /// The five Enabled entries belong to sections listed in IgnoredSections.
    /// </summary>
    private static Dictionary<string, string> GetBadProperties()
    {
        return new Dictionary<string, string>
        {
            { "Build.Include Database Memo", kSignalCheckedNotImplemented },
            { "Compiler.Heading", "strings-compiler.label" },
            { "People.Limit Label", kSignalNotNoneWarning },
            { "Birth of Child.Enabled", kSignalVirtualWitness },
            { "Marriage of Child.Enabled", kSignalVirtualWitness },
            { "Death of Child.Enabled", kSignalVirtualWitness },
            { "Death of Parent.Enabled", kSignalVirtualWitness },
            { "Death of Spouse.Enabled", kSignalVirtualWitness },
            { "Names.Surname Style Only", kSignalCheckedNotImplemented },
            { "Names.Ignore SortSurname and SortGiven", kSignalCheckedNotImplemented },
            { "Names.Show Surname Counts", kSignalCheckedNotImplemented },
        };
    }

    /// <summary>
    /// Maps user item type names to gs item keys. Custom Page and SubPage both yield item-page, so
    /// this mapping cannot be reversed uniquely.
    /// </summary>
    private static Dictionary<string, string> GetUserItemKeys()
    {
        return new Dictionary<string, string>
        {
            { "Calendar", "item-calendar" },
            { "Custom Page", "item-page" },
            { "Exhibit Gallery", "item-exhibit-gallery" },
            { "ID Lookup", "item-id-lookup" },
            { "Image Gallery", "item-image-gallery" },
            { "Heading", "item-heading" },
            { "Link", "item-link" },
            { "Locked", "item-link-fixed" },
            { "LoP", "item-lop" },
            { "List Type", "item-list-type" },
            { "Map", "item-map" },
            { "Pedigree Link", "item-link-pedigree" },
            { "Person Link", "item-link-person" },
            { "Picture", "item-image" },
            { "Search", "item-search" },
            { "SubPage", "item-page" },
            { "Text", "item-text" },
        };
    }

    /// <summary>
    /// Each static text field and its Override variant map to a pair of keys that differ only by
    /// the override- prefix. For example, Extra Footer gives extra-footer and Extra Footer Override
    /// gives override-extra-footer.
    /// </summary>
    private static Dictionary<string, string> GetStaticTextMap()
    {
        return new Dictionary<string, string>
        {
            { "Extra Header", "extra-header" },
            { "Extra Header Override", "override-extra-header" },
            { "Extra Content", "extra-content" },
            { "Extra Content Override", "override-extra-content" },
            { "Extra SideBar", "extra-sidebar" },
            { "Extra SideBar Override", "override-extra-sidebar" },
            { "Extra Section", "extra-section" },
            { "Extra Section Override", "override-extra-section" },
            { "Extra Footer", "extra-footer" },
            { "Extra Footer Override", "override-extra-footer" },
            { "Extra Head", "extra-head" },
            { "Extra Head Override", "override-extra-head" },
            { "Extra META Description", "extra-description" },
            { "Extra META Description Override", "override-extra-description" },
            { "Extra META Keywords", "extra-keywords" },
            { "Extra META Keywords Override", "override-extra-keywords" },
        };
    }

    /// <summary>
    /// Maps script property labels to gs keys. These labels also form the leading part of every
    /// ScriptsMap key.
    /// </summary>
    private static Dictionary<string, string> GetScriptPropertiesMap()
    {
        return new Dictionary<string, string>
        {
            { "Menu Script", "menu-script" },
            { "Head Script", "head-script" },
            { "Header Script", "header-script" },
            { "Content Script", "content-script" },
            { "Footer Script", "footer-script" },
            { "Compiler Script", "compiler-script" },
        };
    }

    /// <summary>
    /// Each key is a script property label from ScriptPropertiesMap followed directly, with no
    /// separator, by a script name, such as Header Script plus No Header. Values are target script
    /// names. Several names, including Main Page and No Page Description, collapse to Standard.
    /// </summary>
    private static Dictionary<string, string> GetScriptsMap()
    {
        return new Dictionary<string, string>
        {
            { "Compiler ScriptStandard", "Standard" },
            { "Content ScriptStandard", "Standard" },
            { "Content ScriptImage Page", "Image Page" },
            { "Content ScriptImage Page with Bottom Caption", "Image Page with Bottom Caption" },
            { "Content ScriptMain Page", "Standard" },
            { "Content ScriptNo Page Description", "Standard" },
            { "Footer ScriptStandard", "Standard" },
            { "Head ScriptStandard", "Standard" },
            { "Header ScriptStandard", "Standard" },
            { "Header ScriptNo Header", "No Header" },
            { "Header ScriptNo Page Title", "No Page Title" },
            { "Header ScriptNo Site Title", "No Site Title" },
            { "Header ScriptPage Title Only", "Page Title Only" },
            { "Header ScriptWelcome", "Welcome" },
            { "Menu ScriptStandard", "Standard" },
            { "Menu ScriptMenuBar Items in SideBar", "MenuBar Items in SideMenu" },
            { "Menu ScriptSideBar Items in MenuBar", "SideMenu Items in MenuBar" },
            { "Menu ScriptSuppress All Menu Items", "Suppress All Menu Items" },
        };
    }

    /// <summary>
    /// Maps layout section names to pageset keys. Every key here is also listed in the completed
    /// sections.
    /// </summary>
    private static Dictionary<string, string> GetPagesetSectionsMap()
    {
        return new Dictionary<string, string>
        {
            { "Default Layout", "pageset-default" },
            { "Main Page", "pageset-mainpage" },
            { "Person Indexes", "pageset-name-index" },
            { "Person Pages", "pageset-personpage" },
            { "Source Pages", "pageset-sourcepage" },
            { "Chart Pages", "pageset-chartpage" },
            { "Image Pages", "pageset-imagepage" },
            { "User Pages", "pageset-userpage" },
            { "Custom 1", "pageset-custom1" },
            { "Custom 2", "pageset-custom2" },
        };
    }

    /// <summary>
    /// Maps theme names to target themes, matched case-sensitively. Most names map to themselves,
    /// while Contented4, Contented5 and Simple Blue with Leaves all become Simple Blue.
    /// </summary>
    private static Dictionary<string, string> GetThemesMap()
    {
        return new Dictionary<string, string>
        {
            { "Marta's A New Adventure", "Marta's A New Adventure" },
            { "Marta's Family History", "Marta's Family History" },
            { "Marta's Family Tree", "Marta's Family Tree" },
            { "Marta's Old Ships", "Marta's Old Ships" },
            { "Marta's Settlers", "Marta's Settlers" },
            { "Contented1", "Contented1" },
            { "Contented4", "Simple Blue" },
            { "Contented5", "Simple Blue" },
            { "Dark with Orange", "Dark with Orange" },
            { "Gray Day", "Gray Day" },
            { "Mint Swirl", "Mint Swirl" },
            { "nonzero - brown", "nonzero - brown" },
            { "nonzero - red", "nonzero - red" },
            { "Plain", "Plain" },
            { "Puzzle Piece", "Puzzle Piece" },
            { "Ships", "Ships" },
            { "Simple Blue", "Simple Blue" },
            { "Simple Blue with Leaves", "Simple Blue" },
        };
    }

    /// <summary>
    /// Each key joins kThemePrefix, a theme name, a hyphen and a theme property. Values drop the
    /// theme name, so the same property from the two nonzero themes maps to one target key.
    /// </summary>
    private static Dictionary<string, string> GetThemePropertyMap()
    {
        return new Dictionary<string, string>
        {
            { "Theme-Contented1-theme.header-title-text-color", "theme-properties.header-title-text-color" },
            { "Theme-Contented1-theme.header-text-color", "theme-properties.header-text-color" },
            { "Theme-nonzero - brown-theme.header-text-transform", "theme-properties.header-text-transform" },
            { "Theme-nonzero - brown-theme.menubar-text-transform", "theme-properties.menubar-text-transform" },
            { "Theme-nonzero - red-theme.header-text-transform", "theme-properties.header-text-transform" },
            { "Theme-nonzero - red-theme.menubar-text-transform", "theme-properties.menubar-text-transform" },
            { "Theme-Simple Blue-theme.container-border-width", "theme-properties.container-border-width" },
            { "Theme-Simple Blue-theme.container-border-color", "theme-properties.container-border-color" },
            { "Theme-Simple Blue-theme.header-text-color", "theme-properties.header-text-color" },
            { "Theme-Simple Blue-theme.header-site-title-color", "theme-properties.header-site-title-color" },
            { "Theme-Simple Blue-theme.header-site-subtitle-color", "theme-properties.header-site-subtitle-color" },
            { "Theme-Simple Blue-theme.header-page-title-color", "theme-properties.header-page-title-color" },
            { "Theme-Simple Blue-theme.footer-text-color", "theme-properties.footer-text-color" },
        };
    }

    /// <summary>
    /// Each key is kSystemStylePrefix plus a style name, matched case-sensitively. Most values are
    /// target style keys starting with styles-, and kSignalIgnore marks styles with no counterpart.
    /// </summary>
    private static Dictionary<string, string> GetCssClassMap()
    {
        return new Dictionary<string, string>
        {
            { "System-system-SUP", kSignalIgnore },
            { "System-system-accents", kSignalIgnore },
            { "System-system-body", "styles-body" },
            { "System-system-bpdc", "styles-panel-block" },
            { "System-system-bpdce", "styles-panel-block-empty" },
            { "System-system-bpdch", "styles-panel-block-heading" },
            { "System-system-bpdche", "styles-panel-block-heading-empty" },
            { "System-system-bpcont", kSignalIgnore },
            { "System-system-bpd", kSignalIgnore },
            { "System-system-caaa", "styles-links-active" },
            { "System-system-caah", "styles-links-hover" },
            { "System-system-caal", "styles-links-link" },
            { "System-system-caav", "styles-links-visited" },
            { "System-system-calcaption", "styles-cal-caption" },
            { "System-system-caldn", "styles-cal-day-number" },
            { "System-system-caldn29", "styles-cal-day-number29" },
            { "System-system-calendar", "styles-cal-month-container" },
            { "System-system-caltd", "styles-cal-cell" },
            { "System-system-calth", "styles-cal-column-heading" },
            { "System-system-caltitle", "styles-cal-title" },
            { "System-system-cbct", kSignalIgnore },
            { "System-system-cbp", "styles-chart-box" },
            { "System-system-cdb", "styles-chart-box-duplicate" },
            { "System-system-cdt", "styles-chart-box-date" },
            { "System-system-cf", "styles-chart-frame" },
            { "System-system-cfb", "styles-chart-box-female" },
            { "System-system-cfdesc", kSignalIgnore },
            { "System-system-cftitle", kSignalIgnore },
            { "System-system-charindex", kSignalIgnore },
            { "System-system-cith", kSignalIgnore },
            { "System-system-citi", "styles-cite-list-item" },
            { "System-system-citl", "styles-cite-list" },
            { "System-system-cits", kSignalIgnore },
            { "System-system-cmb", "styles-chart-box-male" },
            { "System-system-container", "styles-container" },
            { "System-system-content", "styles-content" },
            { "System-system-csb", "styles-chart-box-subject" },
            { "System-system-cspb", "styles-chart-box-spouse" },
            { "System-system-cub", "styles-chart-box-unknown" },
            { "System-system-egib", "styles-image-gallery" },
            { "System-system-extra", "styles-extra" },
            { "System-system-famh", "CREATE USER STYLE? .gs-pe-family .gs-pe-heading?" },
            { "System-system-fams", "CREATE USER STYLE? .gs-pe-family?" },
            { "System-system-feed", kSignalIgnore },
            { "System-system-g1", "CREATE USER STYLE?" },
            { "System-system-g2", "CREATE USER STYLE?" },
            { "System-system-g3", "CREATE USER STYLE?" },
            { "System-system-glsibl", kSignalIgnore },
            { "System-system-grid", "CREATE USER STYLE?" },
            { "System-system-header", "styles-header" },
            { "System-system-icbase", "styles-chart-icbase" },
            { "System-system-iccolors", kSignalIgnore },
            { "System-system-iconlegend", "CREATE USER STYLE?" },
            { "System-system-iconlegendcells", "CREATE USER STYLE?" },
            { "System-system-id", "IGNORE " },
            { "System-system-itp", "styles-pe-container" },
            { "System-system-layout", "layout-widths" },
            { "System-system-lpcont", kSignalIgnore },
            { "System-system-lpitem", "styles-panel-list-item" },
            { "System-system-lplist", "styles-panel-list" },
            { "System-system-maplink", kSignalIgnore },
            { "System-system-ng", kSignalIgnore },
            { "System-system-no", kSignalIgnore },
            { "System-system-np", kSignalIgnore },
            { "System-system-npcont", "styles-panel-narrative" },
            { "System-system-nps", kSignalIgnore },
            { "System-system-nptext", kSignalIgnore },
            { "System-system-ns", kSignalIgnore },
            { "System-system-nt", kSignalIgnore },
            { "System-system-pagetitle", "styles-page-title" },
            { "System-system-pid", "styles-image-container" },
            { "System-system-sidebar", "styles-sidebar" },
            { "System-system-sitetitle", "styles-site-title" },
            { "System-system-subtitle", kSignalIgnore },
            { "System-system-tmgcenter", kSignalIgnore },
            { "System-system-tmglind", "styles-block-indent" },
            { "System-system-tpcont", "styles-panel-table" },
            { "System-system-tpdc", "styles-panel-table-cell" },
            { "System-system-tphc", "styles-panel-table-heading" },
        };
    }
}
