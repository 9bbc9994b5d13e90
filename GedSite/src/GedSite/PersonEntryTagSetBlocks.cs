/*
 * Turns one person's tags into HTML blocks grouped by date, year, decade, or not at all.
 * Initialize reads the title flag, the citation and exhibit flags, the grouping key and three
 * templates from the configuration. The per-tag hooks do nothing; all markup is built in
 * CloseContainer. That method asks the grouping strategy for blocks, swaps the person entry date
 * formats for the chart formats while it renders, and stores the result as one text record on the
 * subject. In decade mode the gaps between decades are filled with empty blocks that use their own
 * heading template. A single synthetic heading event is reused and overwritten for every decade
 * heading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

using GedSite.TagSetBlock;
using GedSite.Utility;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;
using CalnoVia.Xml;

namespace GedSite
{

    class PersonEntryTagSetBlocks : PersonEntryTagSet
    {
        private readonly static ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        /// <summary>
        /// Both flags come from configuration and are only read in RenderTag.
        /// </summary>
        private bool _addCitations = false;
        private bool _addExhibits = false;
        /// <summary>
        /// Set by InitializeSelector; CloseContainer dereferences it, so Initialize must have run
        /// first.
        /// </summary>
        private IGroupBy? _groupBy;
        /// <summary>
        /// Kept as the raw string because CloseContainer and RenderBlock compare it again to switch
        /// to decade rendering.
        /// </summary>
        private string _groupByKey;
        /// <summary>
        /// For each of the three template lists, null means the configured template was
        /// "[SENTENCE]"; a null heading list suppresses headings, and a null content list makes
        /// RenderTag fall back to each tag's own sentence.
        /// </summary>
        private List<IEmitter>? _headingItems;
        private List<IEmitter>? _headingEmptyItems;
        private List<IEmitter>? _contentItems;
        /// <summary>
        /// A synthetic event shared by every heading; CloseContainer replaces its participants and
        /// RenderHeadingDecade overwrites its Date and its "Decade" memo each time.
        /// </summary>
        private TagEvent? _headingEvent;

        public override void Initialize( OutputContext outputContext, XmlElement valueElement, int id)
        {
            // Runs first because _pc, Title and containerClasses used below are set up by the base
            // class.
            base.Initialize(outputContext, valueElement, id);

            var pf = _pc.File;

            bool showTitle = pf.GetValueBoolean(valueElement, "item.show-title", false);
            // A heading record is created only when show-title is true and the title is non-empty.
            if (showTitle && string.IsNullOrEmpty(this.Title) == false)
            {
                string clear = this.GetClearClass("item.clear-both");
                this.titleDataReccord = new FormatDataHeading(this.Title, clear);
            }

            _addCitations = pf.GetValueBoolean(valueElement, "pe-item-tag-set-blocks-main.show-citations", false);
            _addExhibits = pf.GetValueBoolean(valueElement, "pe-item-tag-set-blocks-main.show-exhibits", false);

            InitializeHeadingTag();
            // InitializeSelector throws for a bad group-by value, so a misconfigured item fails at
            // initialization rather than while rendering.
            InitializeSelector(valueElement);
            InitializeTemplates(valueElement);
        }

        private void InitializeHeadingTag()
        {
            var tagType = new GenTagType("block-heading", TagGroup.Misc, "Block Heading");
            _headingEvent = new TagEvent(tagType);
        }

        private void InitializeSelector(XmlElement parentElement)
        {
            string k = "pe-item-tag-set-blocks-main.group-by";
            _groupByKey = _pc.File.GetValueString(parentElement, k);

            // Only the four listed keys are accepted; any other value, including an empty one,
            // throws InvalidEnumArgumentException with the key in the message.
            _groupBy = _groupByKey switch
            {
                "by-date" => new GroupByDate(),
                "by-year" => new GroupByYear(),
                "by-decade" => new GroupByDecade(),
                "none" => new GroupByNone(),
                _ => throw new InvalidEnumArgumentException("Invalid " + k + ": " + _groupByKey),
            };
        }

        private void InitializeTemplates(XmlElement parentElement)
        {
            _headingItems = GetTemplateItems(parentElement, "pe-item-tag-set-blocks-main.cell-heading");
            _headingEmptyItems = GetTemplateItems(parentElement, "pe-item-tag-set-blocks-main.cell-heading-empty");
            _contentItems = GetTemplateItems(parentElement, "pe-item-tag-set-blocks-main.cell-content");
        }

        /// <summary>
        /// Returns the parsed emitters for the configured template, or null when it is "[SENTENCE]"
        /// in any letter case.
        /// </summary>
        private List<IEmitter>? GetTemplateItems(XmlElement parentElement, string key)
        {
            string template = _pc.File.GetValueString(parentElement, key);
            log.Debug("{0} template = {1}", key, template);

            if (!template.EqualsIgnoreCase("[SENTENCE]"))
            {
                var rt = new RoleTemplate(template);
                return rt.GetItems(_oc.Parser);
            }
            return null;
        }

        /// <summary>
        /// The per-tag hooks are intentionally empty; blocks need every tag at once, so all output
        /// happens in CloseContainer.
        /// </summary>
        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        { }

        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html
            , StringBuilder sb, bool isContinued)
        { }

        protected override void OpenContainer(HtmlBuilder html)
        { }

        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
            // Every tag of the set is grouped at once; each grouping key becomes one block.
            var blocks = _groupBy.GetBlocks(Tags, subject);
            if (blocks.Count == 0)
            {
                // With no blocks nothing is written and the date formats are never swapped.
                return;
            }

            // The original formats are saved so the finally block can restore them even if
            // rendering throws.
            var srcDateFormat = _oc.DateFormats.PersonEntryDate;
            var srcLifespanFormat = _oc.DateFormats.PersonEntryLifespan;

            // Dates inside blocks render with the chart formats for the duration of this call.
            _oc.DateFormats.PersonEntryDate = _oc.DateFormats.ChartDate;
            _oc.DateFormats.PersonEntryLifespan = _oc.DateFormats.ChartLifespan;

            TagEvent heading = _headingEvent;
            // A fresh participant list naming the subject as principal is attached to the heading
            // event on each call.
            var participants = new Participants();
            participants.Add(new Participant(subject.Person, ParticipantCode.Principal, true, null));
            heading.Participants = participants;

            try
            {
                // Paired with SubjectPop in the finally block, so the subject stack stays balanced
                // on failure.
                _oc.SubjectPush(subject.Person);

                html.TagOpenStart("div").AttributeClass("gs-pe-pan-bpc", this.containerClasses, PersonEntry.GetCssClassKey(ID)).TagOpenEnd();

                // A single decade cannot have gaps, so the gap-filling path runs only when there
                // are at least two blocks.
                if (_groupByKey.Equals("by-decade") && blocks.Count > 1)
                {
                    RenderBlocksByDecade(html, subject, blocks);
                }
                else
                {
                    RenderBlocks(html, subject, blocks);
                }

                html.TagClose();

                // The builder's whole content becomes one text record and is then cleared, so html
                // must hold only this container's markup.
                var record = new FormatDataText(html.ToString());
                subject.DataRecords.Add(record);

                html.Clear();
            }
            finally
            {
                _oc.SubjectPop();

                _oc.DateFormats.PersonEntryDate = srcDateFormat;
                _oc.DateFormats.PersonEntryLifespan = srcLifespanFormat;
            }
        }



        private void RenderBlocks(HtmlBuilder html, PersonEntrySubject subject
            , List<IGrouping<string, TagSetTag>> blocks)
        {
            for (int i = 0; i < blocks.Count; i++)
            {
                RenderBlock(html, subject, blocks[i]);
            }
        }

        /// <summary>
        /// Decade keys are parsed as numbers. lastD starts one decade before the first key so the
        /// first block never gets fillers. Example: keys 1900 and 1930 give lastD 1890; 1900 equals
        /// 1890+10, so there is no gap; 1930 differs from 1910, so RenderEmptyBlocks(1900, 1930)
        /// emits 1910 and 1920. The gap check assumes blocks arrive in ascending decade order.
        /// </summary>
        private void RenderBlocksByDecade(HtmlBuilder html, PersonEntrySubject subject
            , List<IGrouping<string, TagSetTag>> blocks)
        {
            int lastD = int.Parse(blocks[0].Key) - 10;
            for (int i = 0; i < blocks.Count; i++)
            {
                short currD = short.Parse(blocks[i].Key);

                if (currD != lastD + 10)
                {
                    RenderEmptyBlocks(html, lastD, currD);
                }

                RenderBlock(html, subject, blocks[i]);

                lastD = currD;
            }
        }

        /// <summary>
        /// Each block is a div; decade mode builds its heading from the numeric key, and other
        /// modes build it from the block's tags.
        /// </summary>
        private void RenderBlock(HtmlBuilder html, PersonEntrySubject subject
            , IGrouping<string, TagSetTag> block)
        {
            html.TagOpenStart("div").AttributeClass("gs-pe-pan-bpb").TagOpenEnd();

            if (_groupByKey.Equals("by-decade"))
            {
                var decade = short.Parse(block.Key);
                RenderHeadingDecade(html, decade, false);
            }
            else
            {
                RenderHeading(html, block);
            }

            foreach (var tag in block)
            {
                RenderTag(html, subject, tag);
            }

            html.TagClose();
        }

        private void RenderTag(HtmlBuilder html
            , PersonEntrySubject subject, TagSetTag tag)
        {
            // The subject's participant entry drives both the fallback sentence and the exhibit
            // selection.
            Participant p = tag.Tag.Participants.Get(subject.Person);

            var sb = new StringBuilder();

            // The variable context is pointed at this tag, and LastNamed is cleared so nothing
            // carries over from the previous tag.
            _oc.SentenceDispatcher.VariableContext.Tag = tag.Tag;
            _oc.SentenceDispatcher.VariableContext.LastNamed = null;

            var items = this._contentItems;
            if (items == null)
            {
                items = this.SentenceItems.GetItems(subject.Person, tag.Tag, p);
            }

            _oc.FormatSentence(items, sb);
            // A tag whose formatted text is empty produces no div, and it also gets no citations
            // or exhibits.
            if (sb.Length > 0)
            {
                if (_oc.ReplaceTagNewLines)
                {
                    StringUtilities.ReplaceNewLinesWithBreak(sb, 0);
                }

                html.TagOpenStart("div").AttributeClass("gs-pe-pan-bpt").TagOpenEnd();

                if (_addCitations)
                {
                    // Citations are added to the sentence text before it is appended, so they sit
                    // inside the same div.
                    PersonEntryCitation.Add(_oc, subject, tag.Tag, sb);
                }

                html.Append(sb.ToString());

                if (_addExhibits)
                {
                    var eh = _oc.ExhibitsHandler;

                    // Thumbnails are written first, then the tag set exhibits, both after the
                    // text.
                    eh.AddTagExhibits(html, tag.Tag, p, ExhibitPage.TagSetThumbnail);
                    eh.AddTagExhibits(html, tag.Tag, p, ExhibitPage.TagSet);
                }

                html.TagClose();
            }
        }

        /// <summary>
        /// Writes one empty block per missing decade strictly between the two keys; for 1900 and
        /// 1930 the loop visits 1910 and 1920, and adjacent decades produce nothing.
        /// </summary>
        private void RenderEmptyBlocks(HtmlBuilder html, int lDecade, int cDecade)
        {
            for (int i = lDecade + 10; i < cDecade; i+= 10)
            {
                html.TagOpenStart("div").AttributeClass("gs-pe-pan-bpb", "gs-pe-pan-bpbe").TagOpenEnd();
                RenderHeadingDecade(html, (short)i, true);
                html.TagClose();
            }
        }

        /// <summary>
        /// Heading variables are evaluated against the block's first tag; blocks from GetBlocks are
        /// expected to be non-empty, since First throws on an empty group.
        /// </summary>
        private void RenderHeading(HtmlBuilder html, IGrouping<string, TagSetTag> block)
        {
            if (_headingItems == null)
            {
                return;
            }

            var sb = new StringBuilder();

            _oc.SentenceDispatcher.VariableContext.Tag = block.First().Tag;
            _oc.SentenceDispatcher.VariableContext.LastNamed = null;

            _oc.FormatSentence(_headingItems, sb);
            if (sb.Length > 0)
            {
                if (_oc.ReplaceTagNewLines)
                {
                    StringUtilities.ReplaceNewLinesWithBreak(sb, 0);
                }

                html.TagOpenStart("div").AttributeClass("gs-pe-pan-bph").TagOpenEnd();
                html.Append(sb.ToString());
                html.TagClose();
            }
        }

        private void RenderHeadingDecade(HtmlBuilder html, short decade, bool isEmpty)
        {
            if (_headingItems == null)
            {
                return;
            }

            var sb = new StringBuilder();

            // The decade becomes a date on the synthetic event and is also stored in its "Decade"
            // memo, so heading templates can use either form.
            _headingEvent.Date = new GenDateRange(decade, 0, 0);
            _headingEvent.Memo["Decade"] = decade.ToString();

            _oc.SentenceDispatcher.VariableContext.Tag = _headingEvent;
            _oc.SentenceDispatcher.VariableContext.LastNamed = null;

            // Empty decades use the empty-heading template but still require _headingItems to be
            // non-null, as checked above.
            var items = isEmpty ? _headingEmptyItems : _headingItems;
            _oc.FormatSentence(items, sb);
            if (sb.Length > 0)
            {
                if (_oc.ReplaceTagNewLines)
                {
                    StringUtilities.ReplaceNewLinesWithBreak(sb, 0);
                }

                // Empty-decade headings get the extra class gs-pe-pan-bphe; for other headings an
                // empty string is passed as the second class.
                html.TagOpenStart("div").AttributeClass("gs-pe-pan-bph", (isEmpty ? "gs-pe-pan-bphe" : "")).TagOpenEnd();
                html.Append(sb.ToString());
                html.TagClose();
            }
        }




        /// <summary>
        /// Emits one CSS rule scoped to this entry's class key for the block divs. For example, a
        /// min width of "200" and a max width of "50%" produce ".key
        /// .gs-pe-pan-bpb{min-width:200px;max-width:50%;}", where key is the entry's class key.
        /// </summary>
        internal static void MakeCss(StringBuilder sb, PropertiesContext propertiesContext, XmlElement element, int id)
        {
            var pf = propertiesContext.File;

            sb.Append('.').Append(PersonEntry.GetCssClassKey(id) + " .gs-pe-pan-bpb")
                .Append('{');

            string t = pf.GetValueString(element, "pe-item-tag-set-blocks-main.cell-width-min");
            AddCssLength(sb, "min-width", t);
            t = pf.GetValueString(element, "pe-item-tag-set-blocks-main.cell-width-max");
            AddCssLength(sb, "max-width", t);

            t = pf.GetValueString(element, "pe-item-tag-set-blocks-main.cell-height-min");
            AddCssLength(sb, "min-height", t);
            t = pf.GetValueString(element, "pe-item-tag-set-blocks-main.cell-height-max");
            AddCssLength(sb, "max-height", t);

            sb.AppendLine("}");
        }

        /// <summary>
        /// An empty value or "inherit" (in any case) emits nothing, and an all-digit value gets
        /// "px" appended: "120" becomes "min-height:120px;".
        /// </summary>
        private static void AddCssLength(StringBuilder sb, string name, string value)
        {
            if (value.Length > 0)
            {
                if (value.EqualsIgnoreCase("inherit"))
                    return;

                sb.Append(name).Append(':').Append(value);
                if (value.IsAllDigits())
                {
                    sb.Append("px");
                }
                sb.Append(';');
            }
        }
    }
}
