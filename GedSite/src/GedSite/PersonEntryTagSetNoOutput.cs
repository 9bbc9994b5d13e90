/*
 * Overrides every output step with an empty body, AddFormatData included. As a result, this set
 * never adds records to a subject and never writes heading, tag or container markup.
 */
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite
{
    /// <summary>Claims its tags so that no later tag set shows them, and writes nothing.</summary>
    internal sealed class PersonEntryTagSetNoOutput : PersonEntryTagSet
    {
        /// <summary>
        /// Empty, so a subject's DataRecords gain nothing from this set.
        /// </summary>
        public override void AddFormatData(PersonEntrySubject subject)
        {
        }

        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        {
        }

        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb, bool isContinued)
        {
        }

        protected override void OpenContainer(HtmlBuilder html)
        {
        }

        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
        }
    }
}
