using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;

namespace GedSite;

/// <summary>
/// Base of the records a person entry hands to the format. A record that opens a new container
/// makes the format close the current one even when the record type stays the same.
/// </summary>
public abstract class FormatData : IFormatData {

    protected FormatData(FormatDataRecordType recordType, bool openNewContainer = false) {
        RecordType = recordType;
        OpenNewContainer = openNewContainer;
    }

    public FormatDataRecordType RecordType { get; }

    public bool OpenNewContainer { get; }
}

/// <summary>Markup written as it is; an empty one can start a new container.</summary>
public sealed class FormatDataText : FormatData {
    public FormatDataText(string text, bool openNewContainer = false) : base(FormatDataRecordType.Text, openNewContainer) {
        Text = text ?? string.Empty;
    }

    public string Text { get; }
}

/// <summary>Where the subject's name heading goes.</summary>
public sealed class FormatDataSubjectName : FormatData {
    public FormatDataSubjectName() : base(FormatDataRecordType.SubjectName) {
    }
}

/// <summary>A section heading, with an optional extra class (a clear class or the citation heading class).</summary>
public sealed class FormatDataHeading : FormatData {
    public FormatDataHeading(string text, string cssClass = "") : base(FormatDataRecordType.Heading, true) {
        Text = text ?? string.Empty;
        CssClass = cssClass ?? string.Empty;
    }

    public string Text { get; }

    public string CssClass { get; }
}

/// <summary>A labelled value.</summary>
public sealed class FormatDataField : FormatData {
    public FormatDataField(string label, string value, string cssClass, bool openNewContainer)
        : base(FormatDataRecordType.Field, openNewContainer) {
        Label = label ?? string.Empty;
        Value = value ?? string.Empty;
        CssClass = cssClass ?? string.Empty;
    }

    public string Label { get; }

    public string Value { get; }

    public string CssClass { get; }
}

/// <summary>A labelled list of values joined by the separator of its list type.</summary>
public sealed class FormatDataList : FormatData {
    public FormatDataList(string label, List<string> values, FormatDataListType listType, string cssClass, bool openNewContainer)
        : base(FormatDataRecordType.List, openNewContainer) {
        Label = label ?? string.Empty;
        Values = values ?? new List<string>();
        ListType = listType;
        CssClass = cssClass ?? string.Empty;
    }

    public string Label { get; }

    public List<string> Values { get; }

    public FormatDataListType ListType { get; }

    public string CssClass { get; }

    public string GetSeparator() {
        switch (ListType) {
            case FormatDataListType.SemicolonSeparated:
                return "; ";
            case FormatDataListType.RowSeparated:
                return "<br/>";
            default:
                return ", ";
        }
    }

    /// <summary>
    /// Reads the item's "item.pe-list-type"; anything but "semi-separated" or "row-separated" is
    /// comma separated.
    /// </summary>
    public static FormatDataListType GetListType(PropertiesContext pc, XmlElement valueElement) {
        switch (pc.File.GetValueString(valueElement, "item.pe-list-type")) {
            case "semi-separated":
                return FormatDataListType.SemicolonSeparated;
            case "row-separated":
                return FormatDataListType.RowSeparated;
            default:
                return FormatDataListType.CommaSeparated;
        }
    }
}

/// <summary>Exhibits of the family, a parent or the person, already rendered.</summary>
public sealed class FormatDataExhibits : FormatData {
    public FormatDataExhibits(FormatDataExhibitsSection section, string text, PrimaryStatusFilter primaryStatus, bool floatContainer)
        : base(FormatDataRecordType.Exhibits) {
        Section = section;
        Text = text ?? string.Empty;
        PrimaryStatus = primaryStatus;
        FloatContainer = floatContainer;
    }

    public FormatDataExhibitsSection Section { get; }

    public string Text { get; }

    public PrimaryStatusFilter PrimaryStatus { get; }

    public bool FloatContainer { get; }

    public string GetContainerClass() {
        return "gs-exhibits-" + Section.ToString().ToLowerInvariant();
    }
}

/// <summary>A person named in the entry, as a link (or the plain name) and a lifespan.</summary>
public abstract class FormatDataPerson : FormatData {
    protected FormatDataPerson(FormatDataRecordType recordType, Person person, string nameLink, string lifespan)
        : base(recordType) {
        Person = person;
        NameLink = nameLink ?? string.Empty;
        Lifespan = lifespan ?? string.Empty;
    }

    public Person Person { get; }

    public string NameLink { get; }

    public string Lifespan { get; }

    public bool ShowPrefix { get; set; }

    public string Prefix { get; set; } = string.Empty;
}

/// <summary>The person the page is about.</summary>
public sealed class FormatDataPersonSubject : FormatDataPerson {
    public FormatDataPersonSubject(Person person, string name, string lifespan)
        : base(FormatDataRecordType.PersonSubject, person, name, lifespan) {
    }
}

/// <summary>The subject's partner in a family section.</summary>
public sealed class FormatDataPersonPartner : FormatDataPerson {
    public FormatDataPersonPartner(Person person, string nameLink, string lifespan)
        : base(FormatDataRecordType.PersonPartner, person, nameLink, lifespan) {
    }
}

/// <summary>A parent of the subject, labelled father or mother.</summary>
public sealed class FormatDataPersonParent : FormatDataPerson {
    public FormatDataPersonParent(Person person, string nameLink, string lifespan, string label)
        : base(FormatDataRecordType.PersonParent, person, nameLink, lifespan) {
        Label = label ?? string.Empty;
    }

    public string Label { get; }
}

/// <summary>
/// A child in a family section, numbered from 1. A non-primary child is marked only when the site
/// shows non-primary parents.
/// </summary>
public sealed class FormatDataPersonChild : FormatDataPerson {
    public FormatDataPersonChild(Participant participant, string nameLink, string lifespan, bool isPrimary,
        bool showNonPrimary, int number, bool isParent, string label)
        : base(FormatDataRecordType.PersonChild, participant.Person, nameLink, lifespan) {
        Participant = participant;
        IsPrimary = isPrimary;
        ShowNonPrimary = showNonPrimary;
        Number = number;
        IsParent = isParent;
        Label = label ?? string.Empty;
    }

    public Participant Participant { get; }

    public bool IsPrimary { get; }

    public bool ShowNonPrimary { get; }

    public int Number { get; }

    /// <summary>The child has children of its own on the site.</summary>
    public bool IsParent { get; }

    /// <summary>Son or daughter label from the child's relationship to the subject.</summary>
    public string Label { get; }
}

/// <summary>One family of the subject: heading, label and value sentences, note, partner, children, exhibits.</summary>
public sealed class FormatDataFamily : FormatData {
    public FormatDataFamily(FormatDataPersonPartner? partner, List<FormatDataPersonChild> children, FormatDataExhibits? exhibits)
        : base(FormatDataRecordType.Family, true) {
        Partner = partner;
        Children = children ?? new List<FormatDataPersonChild>();
        Exhibits = exhibits;
    }

    public FormatDataPersonPartner? Partner { get; }

    public List<FormatDataPersonChild> Children { get; }

    public FormatDataExhibits? Exhibits { get; }

    public string Heading { get; set; } = string.Empty;

    public string Label { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;

    public string Note { get; set; } = string.Empty;
}

/// <summary>One numbered entry of the citation list, with the anchor its markers link to.</summary>
public sealed class FormatDataCitation : FormatData {
    public FormatDataCitation(int sourceId, string text, string target) : base(FormatDataRecordType.Citation) {
        SourceID = sourceId;
        Text = text ?? string.Empty;
        Target = target ?? string.Empty;
    }

    public int SourceID { get; }

    public string Text { get; }

    public string Target { get; }
}

/// <summary>The citation list at the foot of a person.</summary>
public sealed class FormatDataCitationList : FormatData {
    public FormatDataCitationList(List<FormatDataCitation> citations, bool exhibitsFirst)
        : base(FormatDataRecordType.CitationList, true) {
        Citations = citations ?? new List<FormatDataCitation>();
        ExhibitsFirst = exhibitsFirst;
    }

    public List<FormatDataCitation> Citations { get; }

    public bool ExhibitsFirst { get; }
}

/// <summary>The family explorer button or panel of a person.</summary>
public sealed class FormatDataFamilyExplorer : FormatData {
    public FormatDataFamilyExplorer(int personId, char gender, bool showIcon, string? text)
        : base(FormatDataRecordType.FamilyExplorer) {
        PersonID = personId;
        Gender = gender;
        ShowIcon = showIcon;
        Text = text;
    }

    public int PersonID { get; }

    public char Gender { get; }

    public bool ShowIcon { get; }

    public string? Text { get; }
}
