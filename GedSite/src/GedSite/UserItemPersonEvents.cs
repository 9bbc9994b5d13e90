/*
 * Writes the narrative sentences for one person's events as running text. EmitContent builds the
 * tag filters, sets the subject on the output context and reads the item's options into fields.
 * ProcessTags then walks the person's tags in order and skips those the filters reject. Heading
 * tags are rendered from a heading template, and the sentence items of other tags are formatted
 * through the output context into a scratch builder. That builder is then adjusted for sentence
 * start, citations and newlines, and appended to the HTML together with any exhibits. The fields
 * are set only by EmitContent, so the other methods rely on it having run first.
 */
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace GedSite
{
    /// <summary>
    /// UserItem to emit person events.
    /// </summary>
    public sealed class UserItemPersonEvents : UserItem
    {
        /// <summary>
        /// These fields are filled on each EmitContent call, not in the constructor, and stay null
        /// until then.
        /// </summary>
        List<ITagSetPredicate> _filters;
        RoleTemplate _headingSentence;
        bool _includeCitations;
        bool _includeExhibits;
        StartOfSentence _startOfSentence;

        public UserItemPersonEvents(OutputContext oc, PropertiesContext pc, XmlElement element, int id) : base(oc, pc, element, id)
        {
        }

        public override void EmitContent(Page page, HtmlBuilder html)
        {
            // The list is rebuilt on each call, so filters do not pile up when the item is emitted
            // more than once.
            _filters = new();
            _filters.AddFilter(new TagSetPredicatePrimaryName());
            _filters.AddFilter(new TagSetPredicatePrimaryDeath());
            _filters.AddFilter(new TagSetPredicateTagType(_pc));
            _filters.AddFilter(new TagSetPredicatePrincipalsShown(_oc.PersonFilter));

            // GetPerson throws when the id is not in the database, so nothing is written for a
            // missing person.
            _oc.Subject = GetPerson();
            bool removeLeadingWhitespace = _pc.File.GetValueBoolean(_valueElement,
                "item-person-events.remove-leading-whitespace", false);
            _startOfSentence = new(removeLeadingWhitespace);
            _includeCitations = _pc.File.GetValueBoolean(_valueElement, "item.include-citations", false);
            _includeExhibits = _pc.File.GetValueBoolean(_valueElement, "item.include-exhibits", false);
            _headingSentence = new(_pc.GetStringsValue("strings-person-entry.heading-tag-sentence"));
            ProcessTags(html, _oc.Subject);
        }

        void ProcessTags(HtmlBuilder html, Person subject)
        {
            StringBuilder sb = new();
            // Set before the walk so that every call starts with a capitalized first sentence.
            _startOfSentence.CapitalizeFirstLetter = true;
            for (int i = 0; i < subject.Tags.Count; i++)
            {
                Tag tag = subject.Tags[i];
                TagSetTag wrappedTag = new(tag);
                Participant principalParticipant = tag.Participants.Get(subject);
                // The tag is processed only when the filter list evaluates to true for the
                // subject's participant in that tag.
                if (_filters.Evaluate(principalParticipant, wrappedTag) == true)
                {
                    // Set before either branch formats, so the formatting runs against this tag.
                    _oc.SentenceDispatcher.VariableContext.Tag = tag;
                    if (tag.IsHeadingTag())
                    {
                        ProcessTableHeadingTag(html, sb);
                    }
                    else
                    {
                        ProcessTag(subject, tag, html, sb);
                    }

                    // Cleared after each kept tag, so in ProcessTag the builder starts empty and
                    // beginIndex is 0.
                    sb.Clear();
                }
            }
        }

        void ProcessTag(Person subject, Tag tag, HtmlBuilder html, StringBuilder sb)
        {
            Participant principalParticipant = tag.Participants.Get(subject);
            List<IEmitter> items = _oc.SentenceItems.GetItems(subject, tag, principalParticipant);
            if (items != null)
            {
                int beginIndex = sb.Length;
                // Reset before formatting, so a continuation setting left by an earlier tag does
                // not carry over.
                _oc.SentenceDispatcher.VariableContext.IsContinued = false;
                _oc.FormatSentence(items, sb);

                //  The output returned by _oc.FormatSentence(items, sb) may be empty for some tags. This needs
                //  to be catched.
                if (sb.Length > 0)
                {
                    // When embedded exhibits go first, they are written before the sentence. Only
                    // the markup just added is rewritten, so a class starting "gs-img x" becomes
                    // "gs-img gs-img-pre x" there and earlier images keep their classes.
                    if (_includeExhibits && _oc.EmbeddedExhibitsFirst == true && tag.Exhibits.Count > 0)
                    {
                        int htmlLength = html.StringBuilder.Length;
                        _oc.ExhibitsHandler.AddTagExhibits(html, tag, principalParticipant, ExhibitPage.Embedded);
                        if (html.StringBuilder.Length > htmlLength)
                        {
                            html.StringBuilder.Replace("\"gs-img ", "\"gs-img gs-img-pre ", htmlLength,
                                html.StringBuilder.Length - htmlLength);
                        }
                    }

                    // Continuation sentences follow on from the previous one, so their start is
                    // left unadjusted.
                    if (VariableExtensions.IsContinuation(items) == false)
                    {
                        _startOfSentence.AdjustSentenceStart(sb);
                    }

                    if (_includeCitations == true)
                    {
                        // The citation marker goes after the sentence text and before the
                        // separating space.
                        PersonEntryCitation.Add(_oc, subject, tag, sb);
                    }

                    sb.Append(' ');

                    if (_oc.ReplaceTagNewLines == true)
                    {
                        // Only text from beginIndex on is changed.
                        StringUtilities.ReplaceNewLinesWithBreak(sb, beginIndex);
                    }

                    html.Append(sb.ToString());
                    // Event exhibits follow the sentence. Embedded ones follow them only when they
                    // were not already written first above.
                    if (_includeExhibits)
                    {
                        _oc.ExhibitsHandler.AddTagExhibits(html, tag, principalParticipant, ExhibitPage.Event);
                        if (_oc.EmbeddedExhibitsFirst == false)
                        {
                            _oc.ExhibitsHandler.AddTagExhibits(html, tag, principalParticipant, ExhibitPage.Embedded);
                        }
                    }
                }
            }
        }

        void ProcessTableHeadingTag(HtmlBuilder html, StringBuilder sb)
        {
            // The template is turned into items on each heading tag, and the result gets a start
            // adjustment but no citations or exhibits.
            List<IEmitter> items = _headingSentence.GetItems(_oc.Parser);
            _oc.FormatSentence(items, sb);
            if (sb.Length > 0)
            {
                _startOfSentence.AdjustSentenceStart(sb);
                html.Append(sb.ToString());
            }
        }

        Person GetPerson()
        {
            int personId = _pc.File.GetValueInt(_valueElement, "item.id", false);
            if (Database.People.TryGetItem(personId, out Person person) == false)
            {
                // The error message is formatted with the missing id and this item's title.
                throw new ArgumentException(string.Format(_pc.GetName("ui.error-person-missing"),
                    personId.ToString(), GetTitle()));
            }

            return person;
        }
    }
}
