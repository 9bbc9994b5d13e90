/*
 * Renders person-page records as HTML tables. Field, list, parent and tag records each become a
 * table row with a label cell and a value cell, inside a table opened and closed per record type
 * by OpenContainer and CloseContainer. Children go through the grid or list child renderer
 * depending on the configured child-list format. Initialize must run before EmitExhibits, because
 * it builds the exhibit CSS classes from the alignment settings.
 */
using CalnoVia.Genealogy;
using CalnoVia.Text;
using System;

namespace GedSite;

public class FormatGrid : Format {
    /// <summary>
    /// These three class strings and piAlignment are set only in Initialize and stay null until it
    /// runs.
    /// </summary>
    private string familyExhibitsCssClass;
    private string parentExhibitsCssClass;
    private string personExhibitsCssClass;
    private string piAlignment;

    public override void Initialize(OutputContext outputContext, ChildListFormat childListFormat) {
        base.Initialize(outputContext, childListFormat);

        // The same alignment value suffixes both the family and parent classes; for example "left"
        // gives "gs-family-exhibits gs-family-exhibits-left".
        string alignment = outputContext.File.GetValueString("exhibits.image-alignment");
        this.familyExhibitsCssClass = "gs-family-exhibits gs-family-exhibits-" + alignment;
        this.parentExhibitsCssClass = "gs-parent-exhibits gs-parent-exhibits-" + alignment;
        // Person exhibits use their own alignment setting, kept as a field because EmitExhibits
        // also passes it to GetPersonExhibitCssClass.
        this.piAlignment = outputContext.File.GetValueString("exhibits.person-image-alignment");
        this.personExhibitsCssClass = "gs-person-exhibits gs-person-exhibits-" + this.piAlignment;
    }

    protected override void OpenContainer(FormatDataRecordType recordType) {
        // Field, list, parent and tag records share one table whose class is "gs-pan-table" plus
        // "gs-pe-" and the record type's lowercase name. Child records get the grid child
        // container instead, and any other type opens nothing.
        if (recordType == FormatDataRecordType.Field || recordType == FormatDataRecordType.List ||
            recordType == FormatDataRecordType.PersonParent ||
            recordType == FormatDataRecordType.Tag) {
            html.AppendLine()
                .TagOpenStart("table")
                    .AttributeStart("class", "gs-pan-table").Append(" gs-pe-").Append(recordType.GetNameLower()).AttributeEnd()
                    .TagOpenEnd();
        }
        else if (recordType == FormatDataRecordType.PersonChild) {
            OpenChildListContainer(html, ChildListFormat.Grid);
        }
    }

    protected override void CloseContainer(FormatDataRecordType recordType) {
        // Closes exactly one element for the same five types that OpenContainer opens, so the two
        // lists must be kept in step.
        if (recordType == FormatDataRecordType.Field || recordType == FormatDataRecordType.List ||
            recordType == FormatDataRecordType.PersonChild || recordType == FormatDataRecordType.PersonParent ||
            recordType == FormatDataRecordType.Tag) {
            html.TagClose();
        }
    }

    protected override void EmitChild(FormatDataPersonChild child) {
        // Children render as a grid unless the child-list format is set to something other than
        // default or grid.
        if (_childListFormat.IsDefault() || _childListFormat.IsGrid()) {
            EmitChildGrid(child);
        }
        else {
            EmitChildList(child);
        }
    }

    protected override void EmitExhibits(FormatDataExhibits exhibits) {
        if (exhibits == null) {
            return;
        }

        // A section matching none of the cases keeps an empty base class.
        string containerClass = string.Empty;
        switch (exhibits.Section) {
            case FormatDataExhibitsSection.Family:
                containerClass = this.familyExhibitsCssClass;
                break;
            case FormatDataExhibitsSection.Parent:
                containerClass = this.parentExhibitsCssClass;
                break;
            case FormatDataExhibitsSection.Person:
                containerClass = this.personExhibitsCssClass;
                break;
        }
        // Combines the section class, the exhibits' own container class and the subclass hook's
        // class in one class attribute.
        html.TagOpenStart("div")
                .AttributeClass(containerClass, exhibits.GetContainerClass(), GetPersonExhibitCssClass(exhibits.FloatContainer, this.piAlignment))
                .TagOpenEnd();
        html.Append(exhibits.Text);
        html.TagClose();
    }

    protected override void EmitField(FormatDataField field) {
        EmitLabelValue(field.Label, field.Value, field.CssClass);
    }

    private void EmitLabelValue(string label, string value, string cssClass) {
        html.AppendLine().TagOpenStart("tr").AttributeClass(cssClass).TagOpenEnd();
        html.AppendLine().TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pe-label").TagOpenEnd()
            .Append(label).TagClose();

        // When the value is null or empty, the row has only the label cell.
        if (!String.IsNullOrEmpty(value)) {
            html.AppendLine().TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pe-value").TagOpenEnd()
                .Append(value).TagClose();
        }
        html.TagClose();
    }

    /// <summary>
    /// Unlike EmitLabelValue, the value cell is always written, even when Values is empty.
    /// </summary>
    protected override void EmitList(FormatDataList list) {

        string separator = list.GetSeparator();
        html.TagOpenStart("tr").AttributeClass(list.CssClass).TagOpenEnd();
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pe-label").TagOpenEnd().Append(list.Label).TagClose();
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pe-value").TagOpenEnd();
        bool afterFirst = false;
        foreach (var item in list.Values) {
            // The separator goes only between items, so ["a","b","c"] with ", " yields "a, b, c".
            if (afterFirst)
                html.Append(separator);
            else
                afterFirst = true;
            html.Append(item);
        }
        // Closes the value cell, then the row.
        html.TagClose();
        html.TagClose();
    }

    protected override void EmitParent(FormatDataPersonParent parent) {
        html.TagOpen("tr");
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pan-td-label", "gs-pe-parent-label").TagOpenEnd()
            .Append(GetParentLabel(parent))
            .TagClose();
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pan-td-value", "gs-pe-parent-value").TagOpenEnd();
        EmitPerson(parent, "gs-pe-parent-name", true);
        html.TagClose();
        html.TagClose();
    }

    /// <summary>
    /// Hook for subclasses to add a class to exhibit containers; this class adds none.
    /// </summary>
    protected virtual string GetPersonExhibitCssClass(bool floatContainer, string alignment) {
        return string.Empty;
    }

    protected override void EmitTag(FormatDataTag tag) {
        // Internal tags get an empty label cell and an extra class on the value cell.
        bool isInternal = tag.TagGroup.Equals("Internal");

        html.AppendLine().TagOpenStart("tr").AttributeClass("gs-tag", tag.CssClass).TagOpenEnd();
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pan-td-label").TagOpenEnd();
        if (! isInternal) {
            // A principal participant shows the tag's label; any other participant shows its own
            // label.
            if (tag.Participant.IsPrincipal)
                html.Append(tag.Label);
            else
                html.Append(tag.Participant.Label);
        }
        html.TagClose();
        html.TagOpenStart("td").AttributeClass("gs-pan-td", "gs-pan-td-value", isInternal ? "gs-pan-td-internal" : "").TagOpenEnd();
        AppendExhibits(tag.PrefixExhibits, true);
        // The length is taken after the prefix exhibits, so the comparison below is true only when
        // the sentence and citations added no text.
        int htmlLengthBefore = this.html.Length;
        html.Append(tag.Sentence);
        EmitCitationReferences(tag.CitationReferences);
        AppendExhibits(tag.SuffixExhibits, this.html.Length == htmlLengthBefore);
        html.TagClose();
        html.TagClose();
    }

}
