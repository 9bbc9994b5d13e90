/*
 * Renders a tag set as running body text rather than markup. Each tag's sentence is formatted into
 * the shared buffer and stored as a tag record. Initialize builds the start-of-sentence handler,
 * which either removes or keeps leading whitespace, and both processing hooks apply it. The
 * container hooks are empty because no wrapping element is emitted.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;

using GedSite.Utility;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

namespace GedSite
{
    sealed class PersonEntryTagSetBody : PersonEntryTagSet
    {
        private readonly static ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);

            // The whitespace option is logged at Info level together with the item title.
            bool removeLeadingWhiteSpace = _pc.File.GetValueBoolean(valueElement, "item.body-remove-leading-whitespace", false);
            log.Info(string.Format("{0} - Remove leading white space = {1}", Title, removeLeadingWhiteSpace));

            startOfSentence = new StartOfSentence(removeLeadingWhiteSpace);
        }

        /// <summary>
        /// The heading sentence is parsed on every call, and a heading is added only when it
        /// produces text.
        /// </summary>
        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        {
            List<IEmitter> items = this.headingSentence.GetItems(_oc.Parser);

            _oc.FormatSentence(items, sb);
            if (sb.Length > 0)
            {
                //Remove or display white space before sentence.
                startOfSentence.AdjustSentenceStart(sb);

                AddHeading(subject, html, sb.ToString());
            }
        }

        /// <summary>
        /// Formats one tag's sentence into sb and records it, flagged with whether it continues the
        /// previous tag.
        /// </summary>
        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html
            , StringBuilder sb, bool isContinued)
        {
            Participant p = tag.Tag.Participants.Get(subject.Person);

            var items = this.SentenceItems.GetItems(subject.Person, tag.Tag, p);
            if (items != null)
            {
                // sbLen marks where this tag's text begins, so newline replacement touches only
                // the new text.
                int sbLen = sb.Length;
                _oc.SentenceDispatcher.VariableContext.IsContinued = isContinued;
                _oc.FormatSentence(items, sb);
                // A tag that the formatter flags as suppressed returns here without producing a
                // record.
                if (_oc.SentenceDispatcher.VariableContext.TagSuppressed)
                {
                    return;
                }

                // A continuation sentence joins the previous one, so its start is not adjusted.
                if (! VariableExtensions.IsContinuation(items))
                {
                    //Remove or display white space before sentence.
                    startOfSentence.AdjustSentenceStart(sb);
                }

                if (_oc.ReplaceTagNewLines)
                {
                    StringUtilities.ReplaceNewLinesWithBreak(sb, sbLen);
                }

                var record = new FormatDataTag(_oc, subject, tag.Tag, sb.ToString()) { IsContinued = isContinued };
                this.AddTagRecord(subject, record);
            }
        }

        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
        }

        protected override void OpenContainer(HtmlBuilder html)
        {
        }
    }
}
