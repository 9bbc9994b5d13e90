using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Properties;

namespace GedSite;

/// <summary>
/// The date and lifespan formats of each part of the site, read from the "dates." settings. The
/// person-entry slots are settable because a tag-set block swaps in the chart formats while it
/// renders.
/// </summary>
public sealed class GedSiteDateFormats
{
    private readonly IGenDateFormatInformation _date1Information;
    private readonly IGenDateFormatInformation _date2Information;

    public GedSiteDateFormats(PropertiesContext pc, IGenDateFormatInformation date1Information, IGenDateFormatInformation date2Information)
    {
        _date1Information = date1Information;
        _date2Information = date2Information;
        XmlElement parent = pc.ParentElement;

        PersonEntryDate = GetDateFormat(pc, parent, "dates.person-entry-date-format");
        PersonEntryLifespan = GetLifespanFormat(pc, PersonEntryDate, date1Information, date2Information, parent, "dates.person-entry-lifespan-format");
        SubjectDate = GetDateFormat(pc, parent, "dates.subject-date-format");
        SubjectLifespan = GetLifespanFormat(pc, SubjectDate, date1Information, date2Information, parent, "dates.subject-lifespan-format");
        FamilySectionDate = GetDateFormat(pc, parent, "dates.family-section-date-format");
        FamilySectionLifespan = GetLifespanFormat(pc, FamilySectionDate, date1Information, date2Information, parent, "dates.family-section-lifespan-format");
        ChartDate = GetDateFormat(pc, parent, "dates.chart-date-format");
        ChartLifespan = GetLifespanFormat(pc, ChartDate, date1Information, date2Information, parent, "dates.chart-lifespan-format");
        NameIndexDate = GetDateFormat(pc, parent, "dates.name-index-date-format");
        NameIndexLifespan = GetLifespanFormat(pc, NameIndexDate, date1Information, date2Information, parent, "dates.name-index-lifespan-format");
        CardsPanelDate = GetDateFormat(pc, parent, "dates.cards-panel-date-format");
        CardsPanelLifespan = GetLifespanFormat(pc, CardsPanelDate, date1Information, date2Information, parent, "dates.cards-panel-lifespan-format");
    }

    public GenDateFormat PersonEntryDate { get; set; }
    public GenLifespanFormat PersonEntryLifespan { get; set; }
    public GenDateFormat SubjectDate { get; }
    public GenLifespanFormat SubjectLifespan { get; }
    public GenDateFormat FamilySectionDate { get; }
    public GenLifespanFormat FamilySectionLifespan { get; }
    public GenDateFormat ChartDate { get; }
    public GenLifespanFormat ChartLifespan { get; }
    public GenDateFormat NameIndexDate { get; }
    public GenLifespanFormat NameIndexLifespan { get; }
    public GenDateFormat CardsPanelDate { get; }
    public GenLifespanFormat CardsPanelLifespan { get; }

    /// <summary>
    /// The date format named by the setting (a pattern such as "d MMM yyyy"); the default pattern
    /// when the setting is empty.
    /// </summary>
    public static GenDateFormat GetDateFormat(PropertiesContext pc, XmlElement parentElement, string key)
    {
        string pattern = pc.File.GetValueString(parentElement, key);
        return string.IsNullOrWhiteSpace(pattern) ? GenDateFormat.Default : new GenDateFormat(pattern);
    }

    /// <summary>
    /// The lifespan format named by the setting, with the given date format; "(birth - death)"
    /// when the setting is empty.
    /// </summary>
    public GenLifespanFormat GetLifespanFormat(PropertiesContext pc, GenDateFormat dateFormat,
        IGenDateFormatInformation date1Information, IGenDateFormatInformation date2Information,
        XmlElement parentElement, string key)
    {
        string pattern = pc.File.GetValueString(parentElement, key);
        if (string.IsNullOrWhiteSpace(pattern))
        {
            pattern = "(birth - death)";
        }
        return new GenLifespanFormat(pattern, dateFormat, date1Information, date2Information);
    }
}

/// <summary>
/// Date words from the site language's strings ("strings-dates-*"); a word the catalog lacks keeps
/// its English default. The second-date form is used for the later date of a range.
/// </summary>
public sealed class DateInformationFromStrings : GenDateFormatInformation
{
    public DateInformationFromStrings(PropertiesContext pc, bool secondDate)
    {
        IsSecondDate = secondDate;
        for (int month = 1; month <= 12; month++)
        {
            MonthNames[month - 1] = GetString(pc, "strings-dates-months.m" + month.ToString("00"), MonthNames[month - 1]);
        }
        for (int day = 0; day < 7; day++)
        {
            DayNames[day] = GetString(pc, "strings-dates-days.d" + day.ToString(), DayNames[day]);
        }
        for (int type = 1; type < Modifiers.Length; type++)
        {
            string current = Modifiers[type] ?? string.Empty;
            string value = GetString(pc, "strings-dates-modifiers.m" + type.ToString("00"), current);
            // A two-date modifier must keep its {0} and {1} places.
            if (!current.Contains("{0}") || value.Contains("{0}"))
            {
                Modifiers[type] = value;
            }
        }
        BeforeDay = GetString(pc, "strings-dates-prepositions.before-day", BeforeDay);
        BeforeMonth = GetString(pc, "strings-dates-prepositions.before-month", BeforeMonth);
        BeforeYear = GetString(pc, "strings-dates-prepositions.before-year", BeforeYear);
        BeforeCommonEra = GetString(pc, "strings-dates-era.before-common-era", BeforeCommonEra);
        LifespanBirth = GetString(pc, "strings-dates-labels.lifespan-birth", LifespanBirth);
        LifespanDeath = GetString(pc, "strings-dates-labels.lifespan-death", LifespanDeath);
        Marriage = GetString(pc, "strings-dates-labels.marriage", Marriage);
    }

    public bool IsSecondDate { get; }

    /// <summary>The catalog returns the key's name for a missing key, which is taken as missing.</summary>
    private static string GetString(PropertiesContext pc, string key, string defaultValue)
    {
        string value = pc.GetStringsValue(key);
        return string.IsNullOrEmpty(value) || value == key ? defaultValue : value;
    }
}
