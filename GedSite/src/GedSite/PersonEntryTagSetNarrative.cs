/*
 * Writes a person's tags as records instead of HTML. A non-empty heading goes through AddHeading,
 * and each tag sentence becomes a FormatDataTag record. No container markup is built here, so
 * OpenContainer and CloseContainer do nothing, and the html builder is not used.
 */
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite
{
    /// <summary>
    /// The tags as running sentences: each sentence becomes a tag record, so the format writes them
    /// as a narrative.
    /// </summary>
    internal sealed class PersonEntryTagSetNarrative : PersonEntryTagSet
    {
        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        {
            _oc.FormatSentence(headingSentence.GetItems(_oc.Parser), sb);
            if (sb.Length > 0)
            {
                AddHeading(subject, html, sb.ToString());
            }
        }

        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb, bool isContinued)
        {
            // isContinued goes both to the sentence formatter and to the record, so the wording
            // and the record agree on whether the tag continues the one before.
            if (FormatTagSentence(subject, tag, sb, isContinued))
            {
                AddTagRecord(subject, new FormatDataTag(_oc, subject, tag.Tag, sb.ToString()) { IsContinued = isContinued });
            }
        }

        protected override void OpenContainer(HtmlBuilder html)
        {
        }

        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
        }
    }
}
