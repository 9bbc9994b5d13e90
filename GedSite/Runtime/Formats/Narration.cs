// Narration: the subject's tag sentences run on in one paragraph; a sentence that continues the
// one before follows it directly. Fields and lists are short labelled lines; parents and children
// are lists.

protected override void OpenContainer(FormatDataRecordType recordType)
{
    // A Tag container opens a div with a p inside, so the tag sentences that follow all run on in
    // one paragraph; CloseContainer closes both.
    switch (recordType)
    {
        case FormatDataRecordType.Tag:
            html.AppendLine().TagOpenStart("div").AttributeClass("gs-narration").TagOpenEnd().TagOpen("p");
            break;
        case FormatDataRecordType.Field:
        case FormatDataRecordType.List:
        case FormatDataRecordType.PersonParent:
            // Field, List and PersonParent share one ul whose second class is "gs-pe-" plus the
            // lowercased record type, e.g. PersonParent gives "gs-pe-personparent".
            html.AppendLine().TagOpenStart("ul").AttributeClass("gs-pe-ul", "gs-pe-" + recordType.ToString().ToLowerInvariant()).TagOpenEnd();
            break;
        case FormatDataRecordType.PersonChild:
            OpenChildListContainer(html, ChildListFormat.List);
            break;
    }
}

protected override void CloseContainer(FormatDataRecordType recordType)
{
    switch (recordType)
    {
        case FormatDataRecordType.Tag:
            // Two closes for Tag match the div and p opened for it; the other types close one
            // element each.
            html.TagClose().TagClose().AppendLine();
            break;
        case FormatDataRecordType.Field:
        case FormatDataRecordType.List:
        case FormatDataRecordType.PersonParent:
        case FormatDataRecordType.PersonChild:
            html.TagClose().AppendLine();
            break;
    }
}

protected override void EmitTag(FormatDataTag tag)
{
    // A sentence that continues the one before gets no leading space and joins it directly; every
    // other sentence is set off by a space.
    if (!tag.IsContinued)
    {
        html.Append(" ");
    }
    html.TagOpenStart("span").AttributeClass("gs-pe-tag", tag.CssClass).TagOpenEnd();
    // Prefix exhibits come before the sentence and suffix exhibits after its citation references,
    // all inside the tag's span.
    AppendExhibits(tag.PrefixExhibits, true);
    html.Append(tag.Sentence);
    EmitCitationReferences(tag.CitationReferences);
    AppendExhibits(tag.SuffixExhibits, false);
    html.TagClose();
}

protected override void EmitList(FormatDataList list)
{
    html.AppendLine().TagOpenStart("li").AttributeClass("gs-pe-li", list.CssClass).TagOpenEnd();
    // An empty label writes neither the label span nor the delimiter, leaving only the values.
    if (list.Label.Length > 0)
    {
        html.TagOpenStart("span").AttributeClass("gs-pe-label").TagOpenEnd().Append(list.Label).TagClose().Append(kItemLabelDelimiter);
    }
    // Values are joined by the list's own separator; e.g. values A and B with separator ", " give
    // "A, B".
    html.Append(string.Join(list.GetSeparator(), list.Values)).TagClose();
}

protected override void EmitParent(FormatDataPersonParent parent)
{
    html.AppendLine().TagOpenStart("li").AttributeClass("gs-pe-li", "gs-pe-parent").TagOpenEnd();
    html.TagOpenStart("span").AttributeClass("gs-pe-label").TagOpenEnd().Append(GetParentLabel(parent)).TagClose().Append(kItemLabelDelimiter);
    EmitPerson(parent, "gs-pe-parent-name", true);
    html.TagClose();
}

protected override void EmitChild(FormatDataPersonChild child)
{
    EmitChildList(child);
}

protected override void EmitExhibits(FormatDataExhibits exhibits)
{
    html.AppendLine().TagOpenStart("div").AttributeClass("gs-exhibits", exhibits.GetContainerClass()).TagOpenEnd();
    html.Append(exhibits.Text);
    html.TagClose();
}
