using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite
{
    /// <summary>The tags as a table: a row per tag with its label, date and sentence.</summary>
    internal sealed class PersonEntryTagSetTable : PersonEntryTagSet
    {
        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        {
            _oc.FormatSentence(headingSentence.GetItems(_oc.Parser), sb);
            if (sb.Length > 0)
            {
                html.TagOpen("tr").TagOpenStart("th").Attribute("colspan", "3").TagOpenEnd().Append(sb.ToString()).TagClose().TagClose();
            }
        }

        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb, bool isContinued)
        {
            if (FormatTagSentence(subject, tag, sb, false))
            {
                PersonEntryCitation.Add(_oc, subject, tag.Tag, sb);
                html.AppendLine().TagOpen("tr");
                html.TagOpenStart("td").AttributeClass("gs-pe-label").TagOpenEnd().Append(tag.Tag.TagType.Label).TagClose();
                html.TagOpenStart("td").AttributeClass("gs-pe-date").TagOpenEnd().Append(tag.Tag.Date.Format(_oc.DateFormats.PersonEntryDate, _oc.Date1FormatInformation, _oc.Date2FormatInformation)).TagClose();
                html.TagOpenStart("td").AttributeClass("gs-pe-value").TagOpenEnd().Append(sb.ToString()).TagClose();
                html.TagClose();
            }
        }

        protected override void OpenContainer(HtmlBuilder html)
        {
            html.TagOpenStart("table").AttributeClass("gs-pe-tag-table", containerClasses).TagOpenEnd();
        }

        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
            html.TagClose();
            subject.DataRecords.Add(new FormatDataText(html.ToString()));
            html.Clear();
        }
    }
}
