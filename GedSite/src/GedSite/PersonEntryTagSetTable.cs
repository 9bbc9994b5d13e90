/*
 * Writes a person's tags as an HTML table whose columns are read once in Initialize from the
 * item's settings. OpenContainer starts the table and, when any column shows a heading, adds a
 * heading row. Each tag then adds a row with one cell per column. CloseContainer closes the table
 * and hands its markup to the subject as one text record.
 */
using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;

namespace GedSite
{
    /// <summary>
    /// The tags as a table: a row per tag with a cell per enabled column of the item
    /// (pe-item-tag-set-columns), under the headings the columns show.
    /// </summary>
    internal sealed class PersonEntryTagSetTable : PersonEntryTagSet
    {
        /// <summary>
        /// One instance serves every cell. Its CapitalizeFirstLetter is set from each column just
        /// before use, so one column's setting never carries into the next.
        /// </summary>
        private readonly StartOfSentence _cellStart = new(false);
        /// <summary>
        /// Empty until Initialize runs, so before then rows have no cells and a heading's colspan
        /// is 0.
        /// </summary>
        private List<TableColumn> _columns = new();

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            _columns = TableColumn.GetColumns(outputContext, valueElement, "gs-pe");
        }

        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        {
            _oc.FormatSentence(headingSentence.GetItems(_oc.Parser), sb);
            if (sb.Length > 0)
            {
                // colspan is the column count, so with 3 columns the heading cell spans the whole
                // row.
                html.TagOpen("tr").TagOpenStart("th").Attribute("colspan", _columns.Count.ToString()).TagOpenEnd().Append(sb.ToString()).TagClose().TagClose();
            }
        }

        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb, bool isContinued)
        {
            // False is passed instead of isContinued, since each tag gets a row of its own.
            if (FormatTagSentence(subject, tag, sb, false))
            {
                // Citations are added to sb, so they show only in a sentence column's cell.
                PersonEntryCitation.Add(_oc, subject, tag.Tag, sb);
                html.AppendLine().TagOpen("tr");
                foreach (TableColumn column in _columns)
                {
                    // A column of the tag's sentence ([SENTENCE]) has no items of its own.
                    var cell = new StringBuilder();
                    if (column.Items == null)
                    {
                        // The sentence cell takes sb as it is, citations included, without the
                        // start adjustment the other cells get.
                        cell.Append(sb);
                    }
                    else
                    {
                        _oc.FormatSentence(column.Items, cell);
                        // An empty cell skips adjustment but is still written below, so every row
                        // has as many cells as there are columns.
                        if (cell.Length > 0)
                        {
                            _cellStart.CapitalizeFirstLetter = column.CapitalizeFirstLetter;
                            _cellStart.AdjustSentenceStart(cell);
                        }
                    }
                    html.TagOpenStart("td").AttributeClass(column.Class).TagOpenEnd().Append(cell.ToString()).TagClose();
                }
                html.TagClose();
            }
        }

        protected override void OpenContainer(HtmlBuilder html)
        {
            html.TagOpenStart("table").AttributeClass("gs-pe-tag-table", containerClasses).TagOpenEnd();
            // Either the whole heading row is written or none of it. A column whose heading is not
            // shown still gets a th, so the headings line up with the cells.
            if (_columns.Any(c => c.ShowHeading))
            {
                html.TagOpen("tr");
                foreach (TableColumn column in _columns)
                {
                    html.TagOpenStart("th").AttributeClass(column.Class).TagOpenEnd().Append(column.Heading).TagClose();
                }
                html.TagClose();
            }
        }

        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
            html.TagClose();
            // The builder's content becomes one text record. It is cleared so the next container
            // starts empty.
            subject.DataRecords.Add(new FormatDataText(html.ToString()));
            html.Clear();
        }
    }
}
