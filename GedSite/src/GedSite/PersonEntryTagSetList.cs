/*
 * Writes a person's tags as an HTML unordered list. OpenContainer starts the ul with the set's
 * classes, and each heading and each tag adds an li. CloseContainer closes the list and hands the
 * builder's markup to the subject as one text record. Each tag's sentence is built in the shared
 * StringBuilder, and citations are added to it before it is copied into the item.
 */
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite
{
    /// <summary>The tags as a list, one item per tag: the tag's label, then its sentence.</summary>
    internal sealed class PersonEntryTagSetList : PersonEntryTagSet
    {
        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        {
            _oc.FormatSentence(headingSentence.GetItems(_oc.Parser), sb);
            // An empty heading sentence writes no li, so no blank heading item appears.
            if (sb.Length > 0)
            {
                html.TagOpenStart("li").AttributeClass("gs-pe-tag-list-heading").TagOpenEnd().Append(sb.ToString()).TagClose();
            }
        }

        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb, bool isContinued)
        {
            // False is passed where the narrative set passes isContinued, so a list item is never
            // formatted as a continuation.
            if (FormatTagSentence(subject, tag, sb, false))
            {
                // Citations go into sb before it is copied, so they follow the sentence inside the
                // same li.
                PersonEntryCitation.Add(_oc, subject, tag.Tag, sb);
                html.AppendLine().TagOpenStart("li").AttributeClass("gs-pe-tag-list-item").TagOpenEnd();
                html.TagOpenStart("span").AttributeClass("gs-pe-label").TagOpenEnd().Append(tag.Tag.TagType.Label).TagClose().Append(": ");
                // The TagClose after the sentence ends the li, which holds both the label span and
                // the sentence.
                html.Append(sb.ToString()).TagClose();
            }
        }

        protected override void OpenContainer(HtmlBuilder html)
        {
            html.TagOpenStart("ul").AttributeClass("gs-pe-tag-list", containerClasses).TagOpenEnd();
        }

        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
            html.TagClose();
            // Everything in the builder becomes one text record. Clearing it afterwards keeps this
            // markup out of whatever is written next.
            subject.DataRecords.Add(new FormatDataText(html.ToString()));
            html.Clear();
        }
    }
}
