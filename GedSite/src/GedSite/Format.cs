/*
 * Turns one person's list of records into HTML. Initialize must run first, since it sets the
 * output context and child-list setting that several helpers read. Each RenderPerson call then
 * swaps in the caller's builder and subject, so every Emit method writes into that builder.
 * GetContainerType decides when RenderPerson closes one container and opens the next, and
 * EmitRecord picks the Emit method by the record's class. Subclasses supply the container markup
 * and the abstract Emit methods. They can reuse the protected helpers for child rows, person names
 * and exhibits.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;

namespace GedSite;

/// <summary>
/// Base of the person-entry formats (the format scripts, FormatGrid and FormatList). RenderPerson
/// walks a person's records in order: consecutive records of one type share a container, which
/// the subclass opens and closes; each record is written by its Emit method.
/// </summary>
public abstract class Format {

    /// <summary>Runtime folder that holds the format scripts and their optional CSS.</summary>
    public const string kFormatsFolder = "Formats";

    /// <summary>
    /// Goes between a label span and its value in fields and child list items, as in "Born: 1850".
    /// </summary>
    protected const string kItemLabelDelimiter = ": ";

    /// <summary>
    /// Each RenderPerson call replaces this with its output builder, so everything an Emit method
    /// writes lands in the caller's builder.
    /// </summary>
    protected HtmlBuilder html = new();
    /// <summary>
    /// Set by Initialize; AppendExhibits reads its BreakTag, so it is needed before any exhibits
    /// are written.
    /// </summary>
    protected OutputContext _oc;
    protected ChildListFormat _childListFormat;
    /// <summary>
    /// Kept for the SubjectName record, which carries no person of its own.
    /// </summary>
    protected FormatDataPersonSubject _subject;

    /// <summary>
    /// Path of a format file (for example "Bullets.cs" or "Bullets.css") in the Formats folders of
    /// the folder set, or "" when there is none.
    /// </summary>
    public static string GetFormatFilePath(PropertiesContext pc, string fileName) {
        return pc.FolderSet.GetFilePath(Path.Combine(kFormatsFolder, fileName));
    }

    /// <summary>
    /// Call this before RenderPerson, because both stored values are read while records are
    /// written.
    /// </summary>
    public virtual void Initialize(OutputContext outputContext, ChildListFormat childListFormat) {
        _oc = outputContext;
        _childListFormat = childListFormat;
    }

    /// <summary>
    /// Writes one person: a div with the person's anchor holding the records; the subject-name
    /// record puts the name heading where it stands.
    /// </summary>
    public virtual void RenderPerson(Page page, HtmlBuilder output, FormatDataPersonSubject subject, List<IFormatData> records) {
        html = output;
        _subject = subject;
        // The id is "i" followed by the person's ID, so ID 42 gives id="i42", which name links
        // elsewhere can point to.
        html.AppendLine().TagOpenStart("div").AttributeClass("gs-person").AttributeId("i" + subject.Person.ID).TagOpenEnd();

        // None means no container is open yet. If the record list is empty, no container is opened
        // and only the empty person div is written.
        FormatDataRecordType current = FormatDataRecordType.None;
        foreach (IFormatData record in records) {
            FormatDataRecordType type = GetContainerType(record.RecordType);
            // Example: Field, Field, Heading, Text. The first Field opens a Field container and
            // the second joins it. Heading maps to Text, so the Field container closes and a Text
            // container opens. The Text record shares that container because its type matches and
            // it does not ask for a new one.
            if (type != current || record.OpenNewContainer) {
                if (current != FormatDataRecordType.None) {
                    CloseContainer(current);
                }
                current = type;
                OpenContainer(current);
            }
            EmitRecord(record);
        }
        // Closes whatever container the last record left open.
        if (current != FormatDataRecordType.None) {
            CloseContainer(current);
        }

        // This TagClose pairs with the gs-person div opened above.
        html.TagClose().AppendLine();
    }

    /// <summary>Records that need no container of their own are treated as text.</summary>
    private static FormatDataRecordType GetContainerType(FormatDataRecordType recordType) {
        // Only these five types keep their own container. Subject names, headings, exhibits,
        // families, citation lists, family explorers and partners all fall into Text.
        switch (recordType) {
            case FormatDataRecordType.Field:
            case FormatDataRecordType.List:
            case FormatDataRecordType.Tag:
            case FormatDataRecordType.PersonParent:
            case FormatDataRecordType.PersonChild:
                return recordType;
            default:
                return FormatDataRecordType.Text;
        }
    }

    protected virtual void EmitRecord(IFormatData record) {
        // A record of a class not listed here writes nothing, though it still takes part in the
        // container grouping above.
        switch (record) {
            case FormatDataText text:
                html.Append(text.Text);
                break;
            case FormatDataSubjectName:
                // The record holds no data, so the subject stored by RenderPerson is written in
                // its place.
                EmitSubject(_subject);
                break;
            case FormatDataHeading heading:
                EmitHeading(heading);
                break;
            case FormatDataField field:
                EmitField(field);
                break;
            case FormatDataList list:
                EmitList(list);
                break;
            case FormatDataTag tag:
                EmitTag(tag);
                break;
            case FormatDataExhibits exhibits:
                EmitExhibits(exhibits);
                break;
            case FormatDataPersonParent parent:
                EmitParent(parent);
                break;
            case FormatDataPersonChild child:
                EmitChild(child);
                break;
            case FormatDataFamily family:
                EmitFamily(family);
                break;
            case FormatDataCitationList citations:
                EmitCitationList(citations);
                break;
            case FormatDataFamilyExplorer familyExplorer:
                EmitFamilyExplorer(familyExplorer);
                break;
        }
    }

    /// <summary>
    /// Gets the container type from GetContainerType, or PersonChild from EmitFamily, and must
    /// write the opening markup that CloseContainer later closes.
    /// </summary>
    protected abstract void OpenContainer(FormatDataRecordType recordType);

    protected abstract void CloseContainer(FormatDataRecordType recordType);

    protected abstract void EmitChild(FormatDataPersonChild child);

    protected abstract void EmitList(FormatDataList list);

    protected abstract void EmitParent(FormatDataPersonParent parent);

    protected abstract void EmitExhibits(FormatDataExhibits exhibits);

    protected abstract void EmitTag(FormatDataTag tag);

    protected virtual void EmitSubject(FormatDataPersonSubject subject) {
        html.AppendLine().TagOpenStart("h2").AttributeClass("gs-person-name").TagOpenEnd().Append(subject.NameLink);
        // An empty lifespan leaves out both the span and the space before it.
        if (subject.Lifespan.Length > 0) {
            html.Append(" ").TagOpenStart("span").AttributeClass("gs-lifespan").TagOpenEnd().Append(subject.Lifespan).TagClose();
        }
        html.TagClose();
    }

    protected virtual void EmitHeading(FormatDataHeading heading) {
        html.AppendLine().TagOpenStart("h3").AttributeClass("gs-pe-heading", heading.CssClass).TagOpenEnd()
            .Append(heading.Text).TagClose();
    }

    protected virtual void EmitField(FormatDataField field) {
        html.AppendLine().TagOpenStart("li").AttributeClass("gs-pe-li", field.CssClass).TagOpenEnd();
        // With no label, only the value span is written, with no delimiter in front of it.
        if (!string.IsNullOrEmpty(field.Label)) {
            html.TagOpenStart("span").AttributeClass("gs-pe-label").TagOpenEnd().Append(field.Label).TagClose();
            html.Append(kItemLabelDelimiter);
        }
        html.TagOpenStart("span").AttributeClass("gs-pe-value").TagOpenEnd().Append(field.Value).TagClose();
        html.TagClose();
    }

    /// <summary>
    /// A family section: its heading, the label and value sentences, the note, the exhibits, then
    /// the children in the child list container.
    /// </summary>
    protected virtual void EmitFamily(FormatDataFamily family) {
        html.AppendLine().TagOpenStart("div").AttributeClass("gs-family").TagOpenEnd();
        if (!string.IsNullOrEmpty(family.Heading)) {
            html.TagOpenStart("h4").AttributeClass("gs-family-heading").TagOpenEnd().Append(family.Heading).TagClose();
        }
        // The label and value sentence takes precedence. The partner sentence is written only when
        // both label and value are empty.
        if (!string.IsNullOrEmpty(family.Label) || !string.IsNullOrEmpty(family.Value)) {
            html.AppendLine().TagOpenStart("div").AttributeClass("gs-family-sentence").TagOpenEnd();
            if (!string.IsNullOrEmpty(family.Label)) {
                html.TagOpenStart("span").AttributeClass("gs-pe-label").TagOpenEnd().Append(family.Label).TagClose().Append(" ");
            }
            html.Append(family.Value).TagClose();
        }
        else if (family.Partner != null) {
            html.AppendLine().TagOpenStart("div").AttributeClass("gs-family-sentence").TagOpenEnd();
            EmitPerson(family.Partner, "gs-pe-partner-name", true);
            html.TagClose();
        }
        if (!string.IsNullOrEmpty(family.Note)) {
            html.AppendLine().TagOpenStart("div").AttributeClass("gs-family-note").TagOpenEnd().Append(family.Note).TagClose();
        }
        if (family.Exhibits != null) {
            EmitExhibits(family.Exhibits);
        }
        // Children get their own child container inside the family div, separate from the
        // container RenderPerson opened for the family record.
        if (family.Children.Count > 0) {
            OpenContainer(FormatDataRecordType.PersonChild);
            foreach (FormatDataPersonChild child in family.Children) {
                EmitChild(child);
            }
            CloseContainer(FormatDataRecordType.PersonChild);
        }
        html.TagClose();
    }

    protected virtual void EmitCitationList(FormatDataCitationList list) {
        // An empty list writes nothing at all, not even the wrapper div.
        if (list.Citations.Count == 0) {
            return;
        }
        html.AppendLine().TagOpenStart("div").AttributeClass("gs-citation-list").TagOpenEnd();
        html.AppendLine().TagOpen("ol");
        foreach (FormatDataCitation citation in list.Citations) {
            // The li id is the citation's target, so the citation markers in the text can link to
            // this entry.
            html.AppendLine().TagOpenStart("li").AttributeId(citation.Target).TagOpenEnd().Append(citation.Text).TagClose();
        }
        // Closes the ol and then the gs-citation-list div.
        html.TagClose().TagClose();
    }

    protected virtual void EmitFamilyExplorer(FormatDataFamilyExplorer familyExplorer) {
        html.AppendLine().TagOpenStart("div").AttributeClass("gs-fex").Attribute("data-id", familyExplorer.PersonID.ToString()).TagOpenEnd();
        // The open icon is drawn for the person's gender (m, f, or u when not known).
        if (familyExplorer.ShowIcon) {
            // 'M' gives class fex-open-icon-m, 'F' gives fex-open-icon-f, and any other character
            // gives fex-open-icon-u.
            string gender = familyExplorer.Gender is 'M' or 'F' ? char.ToLowerInvariant(familyExplorer.Gender).ToString() : "u";
            html.TagOpenStart("div").AttributeClass("fex-open-icon", "fex-open-icon-" + gender).TagOpenEnd().TagClose();
        }
        if (!string.IsNullOrEmpty(familyExplorer.Text)) {
            html.Append(familyExplorer.Text);
        }
        html.TagClose();
    }

    /// <summary>Opens the container of a child list: a numbered list, a plain list or a table.</summary>
    protected void OpenChildListContainer(HtmlBuilder builder, ChildListFormat defaultFormat) {
        // When the file's own setting is the default, the subclass's default format decides
        // whether the children are shown as a grid.
        ChildListFormat format = _childListFormat.IsDefault() ? defaultFormat : _childListFormat;
        if (format.IsGrid()) {
            builder.AppendLine().TagOpenStart("table").AttributeClass("gs-pan-table", "gs-pe-children").TagOpenEnd();
        }
        else {
            builder.AppendLine().TagOpenStart(_childListFormat.IsNumbered() ? "ol" : "ul").AttributeClass("gs-pe-ul", "gs-pe-children").TagOpenEnd();
        }
    }

    /// <summary>
    /// One list item per child: an optional label and delimiter, then the child's name, lifespan
    /// and any non-primary mark.
    /// </summary>
    protected void EmitChildList(FormatDataPersonChild child) {
        html.AppendLine().TagOpenStart("li").AttributeClass("gs-pe-li", "gs-pe-child").TagOpenEnd();
        if (!string.IsNullOrEmpty(child.Label)) {
            html.TagOpenStart("span").AttributeClass("gs-pe-label").TagOpenEnd().Append(child.Label).TagClose().Append(kItemLabelDelimiter);
        }
        EmitPerson(child, "gs-pe-child-name", true);
        html.TagClose();
    }

    /// <summary>
    /// One table row per child. With numbering, the first cell holds the child's number, so Number
    /// 3 gives "3."; otherwise it holds the son or daughter label.
    /// </summary>
    protected void EmitChildGrid(FormatDataPersonChild child) {
        html.AppendLine().TagOpenStart("tr").AttributeClass("gs-pe-child").TagOpenEnd();
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pan-td-label").TagOpenEnd();
        html.Append(_childListFormat.IsNumbered() ? child.Number + "." : child.Label);
        html.TagClose();
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pan-td-value").TagOpenEnd();
        EmitPerson(child, "gs-pe-child-name", true);
        html.TagClose().TagClose();
    }

    protected static string GetParentLabel(FormatDataPersonParent parent) {
        return parent.Label;
    }

    /// <summary>
    /// Writes the person's prefix (when shown), name link and lifespan. A non-primary child is
    /// marked when the site shows non-primary parents.
    /// </summary>
    protected void EmitPerson(FormatDataPerson person, string cssClass, bool showLifespan) {
        // A prefix is written only when it is both turned on and not empty, and it is followed by
        // a space.
        if (person.ShowPrefix && !string.IsNullOrEmpty(person.Prefix)) {
            html.TagOpenStart("span").AttributeClass("gs-pe-person-prefix").TagOpenEnd().Append(person.Prefix).TagClose().Append(" ");
        }
        html.TagOpenStart("span").AttributeClass(cssClass).TagOpenEnd().Append(person.NameLink).TagClose();
        if (showLifespan && person.Lifespan.Length > 0) {
            html.Append(" ").TagOpenStart("span").AttributeClass("gs-lifespan").TagOpenEnd().Append(person.Lifespan).TagClose();
        }
        // The asterisk appears only for a child that is not primary, and only when the site shows
        // non-primary parents.
        if (person is FormatDataPersonChild child && !child.IsPrimary && child.ShowNonPrimary) {
            html.Append(" ").TagOpenStart("span").AttributeClass("gs-pe-non-primary").TagOpenEnd().Append("*").TagClose();
        }
    }

    /// <summary>
    /// Appends rendered exhibits; the flag tells whether nothing has been written before them in
    /// the same item, in which case no break goes first.
    /// </summary>
    protected void AppendExhibits(string exhibits, bool atStart) {
        // Empty or null exhibits write nothing, not even the break.
        if (string.IsNullOrEmpty(exhibits)) {
            return;
        }
        if (!atStart) {
            // The break comes from the output context, so Initialize must have run first.
            html.Append(_oc.BreakTag);
        }
        html.Append(exhibits);
    }

    /// <summary>
    /// Null or empty references write nothing.
    /// </summary>
    protected void EmitCitationReferences(string citationReferences) {
        if (!string.IsNullOrEmpty(citationReferences)) {
            html.Append(citationReferences);
        }
    }
}
