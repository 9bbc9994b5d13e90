/*
 * Renders the same person-page records as HTML unordered lists instead of tables. Each field-like
 * record is a list item holding a label span, the item delimiter and a value span. Children
 * default to the list child renderer, and exhibits go into a div with fixed classes rather than
 * alignment-based ones. No settings are read at initialization.
 */
using CalnoVia.Genealogy;
using System;

namespace GedSite;

public class FormatList : Format {

    protected override void OpenContainer(FormatDataRecordType recordType) {
        // The list's class is "gs-pe-ul" plus "gs-pe-" and the record type's lowercase name.
        if (recordType == FormatDataRecordType.Field || recordType == FormatDataRecordType.List ||
            recordType == FormatDataRecordType.PersonParent ||
            recordType == FormatDataRecordType.Tag) {
            html.AppendLine()
                .TagOpenStart("ul")
                    .AttributeStart("class", "gs-pe-ul").Append(" gs-pe-").Append(recordType.GetNameLower()).AttributeEnd()
                    .TagOpenEnd();
        }
        else if (recordType == FormatDataRecordType.PersonChild) {
            OpenChildListContainer(html, ChildListFormat.List);
        }
    }

    protected override void CloseContainer(FormatDataRecordType recordType) {
        // Closes one element for each of the types OpenContainer opens, so the two must stay in
        // step.
        if (recordType == FormatDataRecordType.Field || recordType == FormatDataRecordType.List ||
            recordType == FormatDataRecordType.PersonChild || recordType == FormatDataRecordType.PersonParent ||
            recordType == FormatDataRecordType.Tag) {
            html.TagClose();
        }
    }

    protected override void EmitChild(FormatDataPersonChild child) {
        // Here the default child-list format means list, the reverse of the grid formatter.
        if (_childListFormat.IsDefault() || _childListFormat.IsList()) {
            EmitChildList(child);
        }
        else {
            EmitChildGrid(child);
        }
    }

    protected override void EmitList(FormatDataList list) {

        string separator = list.GetSeparator();
        html.AppendLine().TagOpenStart("li").AttributeClass("gs-pe-li", list.CssClass).TagOpenEnd();
        // An empty label drops both the label span and the delimiter, so only the value span
        // remains.
        if (! String.IsNullOrEmpty(list.Label)) {
            html.AppendLine().TagOpenStart("span").AttributeClass("gs-pe-label").TagOpenEnd().Append(list.Label).TagClose();
            html.Append(kItemLabelDelimiter);
        }

        html.AppendLine().TagOpenStart("span").AttributeClass("gs-pe-value").TagOpenEnd();
        bool afterFirst = false;
        // Items are joined with the separator only between them, never before the first.
        foreach (var item in list.Values) {
            if (afterFirst)
                html.Append(separator);
            else
                afterFirst = true;
            html.Append(item);
        }
        html.TagClose();
        html.TagClose();
    }

    protected override void EmitParent(FormatDataPersonParent parent) {
        html.AppendLine().TagOpenStart("li").AttributeClass("gs-pe-li", "gs-pe-parent").TagOpenEnd();
        html.TagOpenStart("span").AttributeClass("gs-pe-label", "gs-pe-parent-label").TagOpenEnd();
        html.Append(GetParentLabel(parent));
        html.TagClose();
        html.Append(kItemLabelDelimiter);
        // The parent's name span also carries the value class, since there is no separate value
        // span.
        EmitPerson(parent, "gs-pe-parent-name gs-pe-parent-value", true);
        html.TagClose();
    }

    protected override void EmitExhibits(FormatDataExhibits exhibits) {
        if (exhibits == null) {
            return;
        }

        // Every exhibit section gets the same classes here, whatever its section or alignment.
        html.TagOpenStart("div").AttributeClass("gs-defloat", "gs-person-exhibits-list-format").TagOpenEnd();
        html.Append(exhibits.Text);
        html.TagClose();
    }

    protected override void EmitTag(FormatDataTag tag) {
        // The class attribute is built up piecewise: the base classes, the internal class for
        // Internal tags, then the tag's own CSS class when it is closed.
        html.AppendLine().TagOpenStart("li").AttributeStart("class", "gs-pe-li").AttributeAdd("gs-pe-tag", " ");
        if (tag.TagGroup.Equals("Internal")) {
            html.AttributeAdd("gs-pe-tag-internal", " ");
        }
        html.AttributeEnd(tag.CssClass, " ").TagOpenEnd();
        AppendExhibits(tag.PrefixExhibits, true);
        // Measured after the prefix exhibits, so the suffix flag is true only when the sentence
        // and citations wrote nothing.
        int htmlLengthBefore = this.html.Length;
        html.Append(tag.Sentence);
        EmitCitationReferences(tag.CitationReferences);
        AppendExhibits(tag.SuffixExhibits, this.html.Length == htmlLengthBefore);
        html.TagClose().AppendLine();
    }
}
