/*
 * Groups string constants into static classes, one class per key prefix, so code can refer to
 * property keys and their option values by name instead of repeating literals. Each key is a
 * dotted string: its prefix is the kebab-case form of the class name and its suffix is the
 * kebab-case member name, so Chart.MaxGenerations is "chart.max-generations". A member with an
 * underscore between two name parts holds a bare, undotted value filed under the key named before
 * the underscore, so Chart.AccentLegend_Top is "top". The classes hold no state and no methods;
 * every member is a compile-time constant.
 */
using System;

namespace PropertyKeys;

/// <summary>
/// Holds one key whose option values are the digit strings "1" to "10". They are strings, not
/// numbers, so an ordinal sort puts "10" between "1" and "2".
/// </summary>
internal static class AccentItem
{
    public const string Number = "accent-item.number";
    public const string Number_1 = "1";
    public const string Number_2 = "2";
    public const string Number_3 = "3";
    public const string Number_4 = "4";
    public const string Number_5 = "5";
    public const string Number_6 = "6";
    public const string Number_7 = "7";
    public const string Number_8 = "8";
    public const string Number_9 = "9";
    public const string Number_10 = "10";
}

/// <summary>
/// The class name is one lowercase run with no internal capitals, and the key prefix matches it as
/// written, so both keys start with "ancestryfamilytrees." and have no hyphen between the words.
/// </summary>
internal static class Ancestryfamilytrees
{
    public const string DownloadMedia = "ancestryfamilytrees.download-media";
    public const string Subtitle = "ancestryfamilytrees.subtitle";
}

/// <summary>
/// These constants are the property names themselves, such as "api-keys.google-maps", not the
/// values stored under them.
/// </summary>
internal static class ApiKeys
{
    public const string BingMaps = "api-keys.bing-maps";
    public const string GoogleMaps = "api-keys.google-maps";
}

/// <summary>
/// Each Inc* key has a partner key named for the same part: DatePrefix, DbPrefix and TimePrefix for
/// date, database and time, but CountSuffix for the count.
/// </summary>
internal static class Build
{
    public const string CountSuffix = "build.count-suffix";
    public const string DatePrefix = "build.date-prefix";
    public const string DbPrefix = "build.db-prefix";
    public const string Enabled = "build.enabled";
    public const string IncCount = "build.inc-count";
    public const string IncDate = "build.inc-date";
    public const string IncDb = "build.inc-db";
    public const string IncTime = "build.inc-time";
    public const string Message = "build.message";
    public const string TimePrefix = "build.time-prefix";
}

/// <summary>
/// Holds the chart keys. Picklist and Subject each come in plain, 1 and 2 forms, and AccentLegend
/// has both a valued key and a separate AccentLegendOff key.
/// </summary>
internal static class Chart
{
    public const string AccentLegend = "chart.accent-legend";
    public const string AccentLegend_None = "none";
    public const string AccentLegend_Top = "top";
    /// <summary>
    /// "top-bottom" is a value of its own, so an equality test against "top" or "bottom" does not
    /// match it.
    /// </summary>
    public const string AccentLegend_TopBottom = "top-bottom";
    public const string AccentLegend_Bottom = "bottom";
    public const string AccentLegendOff = "chart.accent-legend-off";
    public const string CommonAncestor = "chart.common-ancestor";
    public const string CommonPicklist = "chart.common-picklist";
    public const string ImageAlignment = "chart.image-alignment";
    /// <summary>
    /// The ImageAlignment values reuse the strings "top" and "bottom" from AccentLegend, so a value
    /// alone does not tell which of the two keys it belongs with.
    /// </summary>
    public const string ImageAlignment_Left = "left";
    public const string ImageAlignment_Right = "right";
    public const string ImageAlignment_Top = "top";
    public const string ImageAlignment_Bottom = "bottom";
    public const string IncludeChildlessSpouses = "chart.include-childless-spouses";
    public const string IncludeImages = "chart.include-images";
    public const string IncludeSpouses = "chart.include-spouses";
    public const string IncludeSubject = "chart.include-subject";
    public const string MaxGenerations = "chart.max-generations";
    public const string OpenCollapsed = "chart.open-collapsed";
    public const string PersonLegend = "chart.person-legend";
    public const string PersonLegendOff = "chart.person-legend-off";
    public const string Picklist = "chart.picklist";
    /// <summary>
    /// The digit at the end of Picklist1 and Picklist2 carries into the key as "picklist1" and
    /// "picklist2", and Subject1 and Subject2 follow the same pattern.
    /// </summary>
    public const string Picklist1 = "chart.picklist1";
    public const string Picklist2 = "chart.picklist2";
    public const string ShowMarriageDate = "chart.show-marriage-date";
    public const string Subject = "chart.subject";
    public const string Subject1 = "chart.subject1";
    public const string Subject2 = "chart.subject2";
    public const string SuppressDuplicates = "chart.suppress-duplicates";
    public const string UseChartColors = "chart.use-chart-colors";
    public const string UseInitials = "chart.use-initials";
    public const string UseSpouseStyle = "chart.use-spouse-style";
}

/// <summary>
/// IdField_Default is the only option value in this group; the other four members are keys.
/// </summary>
internal static class CitationRepository
{
    public const string Domains = "citation-repository.domains";
    public const string Href = "citation-repository.href";
    public const string IdField = "citation-repository.id-field";
    public const string IdField_Default = "default";
    public const string Pattern = "citation-repository.pattern";
}

/// <summary>
/// Holds keys only, with no option values. Enabled and Message share their member names with keys
/// in Build, but the prefixes differ, so "compiler.enabled" and "build.enabled" are distinct
/// strings.
/// </summary>
internal static class Compiler
{
    public const string EmailAddress = "compiler.email-address";
    public const string Enabled = "compiler.enabled";
    public const string Message = "compiler.message";
    public const string MessageOnly = "compiler.message-only";
    public const string Name = "compiler.name";
}

/// <summary>
/// The largest group. It mixes keys with the option values for DateOperator, DateUnit, DnaType,
/// Gender, Included, OperatorBoolean, OperatorNot, OperatorNumeric and PrimaryImage.
/// </summary>
internal static class Criteria
{
    public const string AcceptEvents = "criteria.accept-events";
    public const string AcceptNames = "criteria.accept-names";
    public const string AllowApproximate = "criteria.allow-approximate";
    public const string AttributeName = "criteria.attribute-name";
    public const string CountNumeric = "criteria.count-numeric";
    public const string CountYears = "criteria.count-years";
    public const string DateCount = "criteria.date-count";
    public const string DateOperator = "criteria.date-operator";
    /// <summary>
    /// DateOperator has ten option values. Each is a hyphenated lower-case string, and the constant
    /// name is its PascalCase form, as NotEqual is "not-equal".
    /// </summary>
    public const string DateOperator_IsEmpty = "is-empty";
    public const string DateOperator_IsNotEmpty = "is-not-empty";
    public const string DateOperator_Before = "before";
    public const string DateOperator_Equals = "equals";
    public const string DateOperator_NotEqual = "not-equal";
    public const string DateOperator_SameMonth = "same-month";
    public const string DateOperator_SameYear = "same-year";
    public const string DateOperator_Between = "between";
    public const string DateOperator_After = "after";
    public const string DateOperator_Recent = "recent";
    public const string DateUnit = "criteria.date-unit";
    /// <summary>
    /// DateUnit values are plural, so "year" is not equal to DateUnit_Years ("years").
    /// </summary>
    public const string DateUnit_Days = "days";
    public const string DateUnit_Weeks = "weeks";
    public const string DateUnit_Months = "months";
    public const string DateUnit_Years = "years";
    /// <summary>
    /// DateValue1 and DateValue2 are separate keys under the same prefix, differing only in their
    /// final digit.
    /// </summary>
    public const string DateValue1 = "criteria.date-value1";
    public const string DateValue2 = "criteria.date-value2";
    public const string DnaType = "criteria.dna-type";
    public const string DnaType_Mt = "mt";
    public const string DnaType_X = "x";
    public const string DnaType_Y = "y";
    public const string Gender = "criteria.gender";
    public const string Gender_Female = "female";
    /// <summary>
    /// "female-or-male" and "male-or-female" are different strings, so an equality test for one
    /// never matches the other.
    /// </summary>
    public const string Gender_FemaleOrMale = "female-or-male";
    public const string Gender_FemaleOrUnknown = "female-or-unknown";
    public const string Gender_Male = "male";
    public const string Gender_MaleOrFemale = "male-or-female";
    public const string Gender_MaleOrUnknown = "male-or-unknown";
    public const string Gender_Unknown = "unknown";
    /// <summary>
    /// GenerationsMax, GenerationsMin and MaxGenerations are three distinct keys. MaxGenerations
    /// has the same suffix as Chart.MaxGenerations but a different prefix, so the two keys never
    /// collide.
    /// </summary>
    public const string GenerationsMax = "criteria.generations-max";
    public const string GenerationsMin = "criteria.generations-min";
    public const string IncludeSiblingSpouses = "criteria.include-sibling-spouses";
    public const string IncludeSiblings = "criteria.include-siblings";
    public const string IncludeSpouses = "criteria.include-spouses";
    public const string IncludeSubject = "criteria.include-subject";
    public const string Included = "criteria.included";
    /// <summary>
    /// Follows the Key_Value naming: the key Included and the option "excluded" combine into the
    /// member name Included_Excluded.
    /// </summary>
    public const string Included_Excluded = "excluded";
    public const string Included_Included = "included";
    public const string MaxGenerations = "criteria.max-generations";
    public const string OperatorBoolean = "criteria.operator-boolean";
    public const string OperatorBoolean_And = "and";
    public const string OperatorBoolean_Or = "or";
    public const string OperatorNot = "criteria.operator-not";
    /// <summary>
    /// OperatorNot takes the values "any" and "all"; the string "not" appears only in its key.
    /// </summary>
    public const string OperatorNot_Any = "any";
    public const string OperatorNot_All = "all";
    public const string OperatorNumeric = "criteria.operator-numeric";
    /// <summary>
    /// The six numeric comparison values are spelled out in words, so a symbol such as "&lt;" does
    /// not equal OperatorNumeric_LessThan.
    /// </summary>
    public const string OperatorNumeric_LessThan = "less-than";
    public const string OperatorNumeric_LessThanOrEqualTo = "less-than-or-equal-to";
    public const string OperatorNumeric_EqualTo = "equal-to";
    public const string OperatorNumeric_NotEqualTo = "not-equal-to";
    public const string OperatorNumeric_GreaterThanOrEqualTo = "greater-than-or-equal-to";
    public const string OperatorNumeric_GreaterThan = "greater-than";
    public const string Picklist = "criteria.picklist";
    public const string PrimaryImage = "criteria.primary-image";
    /// <summary>
    /// These are the strings "true" and "false", not bool values, so using them as a flag takes a
    /// string comparison or a parse.
    /// </summary>
    public const string PrimaryImage_True = "true";
    public const string PrimaryImage_False = "false";
    public const string Subject = "criteria.subject";
    /// <summary>
    /// Three subtitle keys live here, while CriteriaEventCount and CriteriaNameCount each hold a
    /// single Subtitle key under their own prefix.
    /// </summary>
    public const string SubtitleAllTags = "criteria.subtitle-all-tags";
    public const string SubtitleEvents = "criteria.subtitle-events";
    public const string SubtitleNames = "criteria.subtitle-names";
}

internal static class CriteriaCitationPart
{
    public const string Comparand = "criteria-citation-part.comparand";
    public const string From = "criteria-citation-part.from";
    /// <summary>
    /// "citation-or-source" is a value of its own, so code testing for "citation" alone does not
    /// accept it.
    /// </summary>
    public const string From_CitationOrSource = "citation-or-source";
    public const string From_Citation = "citation";
    public const string From_Source = "source";
    public const string Operator = "criteria-citation-part.operator";
    public const string Part = "criteria-citation-part.part";
}

internal static class CriteriaEventCount
{
    /// <summary>
    /// Holds a single key, and CriteriaNameCount below has the same shape.
    /// </summary>
    public const string Subtitle = "criteria-event-count.subtitle";
}

internal static class CriteriaEventGroup
{
    public const string Group = "criteria-event-group.group";
    /// <summary>
    /// Unlike most option values in this file, these start with a capital letter, so a
    /// case-sensitive comparison against "birth" does not match Group_Birth.
    /// </summary>
    public const string Group_Birth = "Birth";
    public const string Group_Baptism = "Baptism";
    public const string Group_Marriage = "Marriage";
    public const string Group_Divorce = "Divorce";
    public const string Group_Death = "Death";
    public const string Group_Burial = "Burial";
    public const string Group_Other = "Other";
    public const string Group_Internal = "Internal";
    public const string Operator = "criteria-event-group.operator";
    /// <summary>
    /// These hold the same strings as Criteria.DateOperator_Equals and DateOperator_NotEqual but
    /// are separate constants, so editing one leaves the other unchanged.
    /// </summary>
    public const string Operator_Equals = "equals";
    public const string Operator_NotEqual = "not-equal";
}

/// <summary>
/// Like CriteriaPersonAttribute, the three CriteriaTagPlace classes and CriteriaTagText, this class
/// holds only a Comparand key and an Operator key, with no option values.
/// </summary>
internal static class CriteriaEventRole
{
    public const string Comparand = "criteria-event-role.comparand";
    public const string Operator = "criteria-event-role.operator";
}

internal static class CriteriaList
{
    /// <summary>
    /// A C# member cannot have the same name as its enclosing type, so the trailing underscore
    /// keeps this from being called CriteriaList. The key string ignores the underscore.
    /// </summary>
    public const string CriteriaList_ = "criteria-list.criteria-list";
}

internal static class CriteriaNameCount
{
    public const string Subtitle = "criteria-name-count.subtitle";
}

internal static class CriteriaPersonAge
{
    public const string AgeType = "criteria-person-age.age-type";
    /// <summary>
    /// AgeType has two option values, each a hyphenated pair of lower-case words.
    /// </summary>
    public const string AgeType_AtDeath = "at-death";
    public const string AgeType_IfAlive = "if-alive";
}

internal static class CriteriaPersonAttribute
{
    public const string Comparand = "criteria-person-attribute.comparand";
    public const string Operator = "criteria-person-attribute.operator";
}

internal static class CriteriaPersonId
{
    /// <summary>
    /// Holds only an Operator key; this group has no Comparand key.
    /// </summary>
    public const string Operator = "criteria-person-id.operator";
}

internal static class CriteriaSourceNumber
{
    public const string Operator = "criteria-source-number.operator";
    /// <summary>
    /// The word "source-number" appears in both the prefix and the suffix, giving
    /// "criteria-source-number.source-number".
    /// </summary>
    public const string SourceNumber = "criteria-source-number.source-number";
}

/// <summary>
/// Holds twenty-two keys and no option values: one key for each date form, plus three Subtitle*
/// keys.
/// </summary>
internal static class CriteriaTagDateRestriction
{
    public const string About = "criteria-tag-date-restriction.about";
    public const string After = "criteria-tag-date-restriction.after";
    public const string Before = "criteria-tag-date-restriction.before";
    public const string BetweenAnd = "criteria-tag-date-restriction.between-and";
    public const string Calculated = "criteria-tag-date-restriction.calculated";
    public const string Circa = "criteria-tag-date-restriction.circa";
    public const string EitherOr = "criteria-tag-date-restriction.either-or";
    public const string Empty = "criteria-tag-date-restriction.empty";
    public const string Estimated = "criteria-tag-date-restriction.estimated";
    public const string FromTo = "criteria-tag-date-restriction.from-to";
    public const string Interpreted = "criteria-tag-date-restriction.interpreted";
    public const string Regular = "criteria-tag-date-restriction.regular";
    public const string Say = "criteria-tag-date-restriction.say";
    /// <summary>
    /// The three Subtitle* keys sit in alphabetical order among the date-form keys. They share this
    /// prefix, so each key is still unique.
    /// </summary>
    public const string SubtitleDepth = "criteria-tag-date-restriction.subtitle-depth";
    public const string SubtitlePresence = "criteria-tag-date-restriction.subtitle-presence";
    public const string SubtitleType = "criteria-tag-date-restriction.subtitle-type";
    public const string Text = "criteria-tag-date-restriction.text";
    public const string To = "criteria-tag-date-restriction.to";
    public const string Unmodified = "criteria-tag-date-restriction.unmodified";
    public const string Year = "criteria-tag-date-restriction.year";
    public const string YearMonth = "criteria-tag-date-restriction.year-month";
    public const string YearMonthDay = "criteria-tag-date-restriction.year-month-day";
}

internal static class CriteriaTagNamePart
{
    public const string Comparand = "criteria-tag-name-part.comparand";
    public const string Operator = "criteria-tag-name-part.operator";
    public const string Part = "criteria-tag-name-part.part";
    /// <summary>
    /// Seven Part values. Each is a single lower-case word except the hyphenated "full-name".
    /// </summary>
    public const string Part_FullName = "full-name";
    public const string Part_Title = "title";
    public const string Part_Given = "given";
    public const string Part_Nickname = "nickname";
    public const string Part_Surname = "surname";
    public const string Part_Suffix = "suffix";
    public const string Part_Other = "other";
}

internal static class CriteriaTagNote
{
    public const string Comparand = "criteria-tag-note.comparand";
    public const string Operator = "criteria-tag-note.operator";
    /// <summary>
    /// Adds a PartNumber key to the Comparand and Operator pair, as CriteriaTagPlacePartByNumber
    /// also does.
    /// </summary>
    public const string PartNumber = "criteria-tag-note.part-number";
}

internal static class CriteriaTagParticipantIndex
{
    /// <summary>
    /// Index and Type are separate keys. The value "principal-or-witness" is a distinct string, so
    /// code testing for "principal" alone does not accept it.
    /// </summary>
    public const string Index = "criteria-tag-participant-index.index";
    public const string Type = "criteria-tag-participant-index.type";
    public const string Type_Principal = "principal";
    public const string Type_Witness = "witness";
    public const string Type_PrincipalOrWitness = "principal-or-witness";
}

internal static class CriteriaTagParticipants
{
    public const string Type = "criteria-tag-participants.type";
    /// <summary>
    /// Six Type values, arranged as All/Other pairs for participants, principals and witnesses,
    /// such as "all-witnesses" and "other-witnesses".
    /// </summary>
    public const string Type_AllParticipants = "all-participants";
    public const string Type_OtherParticipants = "other-participants";
    public const string Type_AllPrincipals = "all-principals";
    public const string Type_OtherPrincipals = "other-principals";
    public const string Type_AllWitnesses = "all-witnesses";
    public const string Type_OtherWitnesses = "other-witnesses";
}

internal static class CriteriaTagPlace
{
    public const string Comparand = "criteria-tag-place.comparand";
    public const string Operator = "criteria-tag-place.operator";
}

internal static class CriteriaTagPlace1
{
    /// <summary>
    /// CriteriaTagPlace, CriteriaTagPlace1 and CriteriaTagPlace2 have the same two members and
    /// differ only in key prefix, so "criteria-tag-place1.operator" and
    /// "criteria-tag-place2.operator" are different keys.
    /// </summary>
    public const string Comparand = "criteria-tag-place1.comparand";
    public const string Operator = "criteria-tag-place1.operator";
}

internal static class CriteriaTagPlace2
{
    public const string Comparand = "criteria-tag-place2.comparand";
    public const string Operator = "criteria-tag-place2.operator";
}

internal static class CriteriaTagPlacePart
{
    public const string Comparand = "criteria-tag-place-part.comparand";
    public const string Operator = "criteria-tag-place-part.operator";
    public const string Part = "criteria-tag-place-part.part";
    public const string Part_Full = "@full";
    public const string Part_Short = "@short";
    public const string Part_Detail = "detail";
    public const string Part_Addressee = "addressee";
    /// <summary>
    /// The three address values put their number inside the string, as "address2", rather than in a
    /// separate key.
    /// </summary>
    public const string Part_Address1 = "address1";
    public const string Part_Address2 = "address2";
    public const string Part_Address3 = "address3";
    public const string Part_City = "city";
    public const string Part_County = "county";
    public const string Part_State = "state";
    public const string Part_Country = "country";
    public const string Part_Postal = "postal";
}

internal static class CriteriaTagPlacePartByNumber
{
    public const string Comparand = "criteria-tag-place-part-by-number.comparand";
    public const string Operator = "criteria-tag-place-part-by-number.operator";
    public const string PartNumber = "criteria-tag-place-part-by-number.part-number";
    public const string Place = "criteria-tag-place-part-by-number.place";
    /// <summary>
    /// Here the place number is inside the value, "place1" to "place3", while CriteriaTagPlace1 and
    /// CriteriaTagPlace2 carry it in the key prefix instead.
    /// </summary>
    public const string Place_Place1 = "place1";
    public const string Place_Place2 = "place2";
    public const string Place_Place3 = "place3";
}

internal static class CriteriaTagText
{
    /// <summary>
    /// Another Comparand and Operator pair, here under the "criteria-tag-text" prefix.
    /// </summary>
    public const string Comparand = "criteria-tag-text.comparand";
    public const string Operator = "criteria-tag-text.operator";
}
