/*
 * Renders each tag as a list item holding a year/age column and a card. The card's layout comes
 * from a configured group of render items, and the group calls back into RenderItem (IRenderItem)
 * for each item. OpenContainer opens a wrapper div, an empty canvas and a list; ProcessTag adds
 * one item per tag; CloseContainer closes the list and the div and saves the markup as a text
 * record on the subject. RenderItem builds each item in a scratch builder that it resets before
 * every use. A tag marked suppressed is removed afterwards by truncating the builder back to its
 * earlier length.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;

using GedSite.Cards;
using GedSite.Utility;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;
using CalnoVia.Xml;

namespace GedSite
{
    class PersonEntryTagSetCards : PersonEntryTagSet, IRenderItem
    {
        private readonly static ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

        /// <summary>
        /// The year template is used alone for a principal's fact tags; otherwise the year is
        /// followed by the age template.
        /// </summary>
        private const string kYearTemplate = @"\<span class=""gs-cl-out-year""\>[T:Y:NP:NM]\</span\>";
        private const string kAgeTemplate = @"\<span class=""gs-cl-out-age""\>[S:A:TORC:SOR]\</span\>";
        private const string kCitationsOpen = @"<div class=""gs-cl-citations""><span class=""gs-cl-item-label"">";
        private const string kCitationLabelClose = "</span>";
        private const string kCitationsClose = "</div>";
        private const string kEmbeddedClass = "gs-cl-emb-container";

        /// <summary>
        /// A scratch buffer shared by all RenderItem calls, reset at the start of each one; its
        /// contents are copied to the card only if non-empty.
        /// </summary>
        private HtmlBuilder _html;
        private OutputContext? _outputContext;
        /// <summary>
        /// A single shared role instance; ProcessTag renames and relabels it whenever a tag has no
        /// role for its participant.
        /// </summary>
        private Role? emptyRole;
        private List<IEmitter>? _yearAndAgeItems;
        private List<IEmitter>? _yearItems;
        private Group? _outerGroup;

        public PersonEntryTagSetCards()
        {
            _html = new HtmlBuilder();
        }

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            // Stored before the base call so ProcessTag can resolve roles through it.
            _outputContext = outputContext;
            base.Initialize(_outputContext, valueElement, id);

            if (_pc.File.GetValueBoolean(valueElement, "item.show-title", false) && string.IsNullOrEmpty(this.Title) == false)
            {
                string clear = this.GetClearClass("item.clear-both");
                this.titleDataReccord = new FormatDataHeading(this.Title, clear);
            }

            InitializeYearAndAgeItems();
            InitializeCardItems(valueElement);
            InitializeEmptyRole();

            bool themed = _pc.File.GetValueBoolean(valueElement, "pe-item-tag-set-cards-options.themed", false);
            // The themed flag appends one of two classes, and Trim removes the leading space when
            // containerClasses started out empty.
            containerClasses += (themed ? " gs-cl-themed" : " gs-cl-unthemed");
            containerClasses = containerClasses.Trim();
        }

        private void InitializeEmptyRole()
        {
            emptyRole = Role.NoTemplateRole("unknown");
        }

        /// <summary>
        /// The card layout comes from the child p element whose k attribute is
        /// "pe-item-tag-set-card-items".
        /// </summary>
        private void InitializeCardItems(XmlElement parentElement)
        {
            XmlElement g = parentElement.SelectSingleElement(String.Format("p[@k='{0}']"
                ,"pe-item-tag-set-card-items"));

            _outerGroup = new Group(_oc, g, false);
        }

        /// <summary>
        /// The templates are parsed once here and reused for every tag.
        /// </summary>
        private void InitializeYearAndAgeItems()
        {
            const string protoTemplate = kYearTemplate + kAgeTemplate;

            var rt = new RoleTemplate(protoTemplate);
            _yearAndAgeItems = rt.GetItems(_oc.Parser);

            rt = new RoleTemplate(kYearTemplate);
            _yearItems = rt.GetItems(_oc.Parser);
        }




        protected override void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html
            , StringBuilder sb, bool isContinued)
        {
            Participant p = tag.Tag.Participants.Get(subject.Person);
            // When no role is found for this tag and participant, the shared empty role takes the
            // participant's role name and label.
            if (_outputContext.GetRole(tag.Tag, p) == null)
            {
                Role defaultRole = emptyRole;
                defaultRole.SetName(p.Role);
                defaultRole.Label = p.Role;
            }

            // The starting length is saved so a suppressed tag can be removed after rendering.
            var sourceHtmlLen = html.Length;

            html.TagOpenStart("li").AttributeClass("gs-cl-item").TagOpenEnd();

            AddYearAge(p, tag, html);

            string tagGroupClass = "gs-tag-group-" + tag.Tag.TagType.Group.GetNameLower();
            string tagTypeClass = kCssClassGsTag + tag.Tag.TagType.Key.Substring(12);
            html.TagOpen("div", HtmlUtility.GetClassAttribute("gs-cl-card", tagGroupClass, tagTypeClass) );

            // The card context carries the subject, the participant, the tag and the target
            // builder to every render item of the group.
            var context = new CardContext(_oc, subject, p, tag.Tag, html);
            _outerGroup.RenderItem(context, this, false);

            html.TagClose();

            html.TagClose();


            // Suppression is only known after formatting, so the whole list item, including the
            // year/age column, is removed by truncation.
            if (_oc.SentenceDispatcher.VariableContext.TagSuppressed)
            {
                html.Length = sourceHtmlLen;
            }
        }

        /// <summary>
        /// Renders one card item into context.Html and returns true if anything was appended.
        /// Literal text is appended directly; other items go through the scratch buffer.
        /// </summary>
        public bool RenderItem(CardContext context, RenderItem renderItem, bool priorOutput)
        {
            // Once the tag is suppressed, all remaining items are skipped.
            if (_oc.SentenceDispatcher.VariableContext.TagSuppressed)
                return false;


            if (renderItem.IsLiteral)
            {
                context.Html.Append(renderItem.Text);
                return renderItem.Text.Length > 0;
            }

            Participant p = context.Participant;
            Tag tag = context.Tag;

            //reset on use
            _html.Length = 0;

            try
            {
                List<IEmitter> items = renderItem.Items;
                // Items without parsed emitters are built-in keywords, matched in lower case; an
                // unrecognised keyword produces no output.
                if (items == null)
                {
                    switch (renderItem.Template.ToLower())
                    {
                        case "[citations]":
                            {
                                string s = PersonEntryCitation.AddPlain(_oc, context.Subject, tag);
                                if (s.IsNullOrEmpty() == false)
                                {
                                    // The label's singular or plural form is chosen by whether the
                                    // citation text contains the reference separator.
                                    string cardinality = renderItem.ItemTitleCardinality(s.Contains(PersonEntryCitation.ReferenceSeparator));
                                    _html.Append(kCitationsOpen);
                                    _html.Append(cardinality);
                                    _html.Append(": ");
                                    _html.Append(kCitationLabelClose);
                                    _html.Append(s);
                                    _html.Append(kCitationsClose);
                                }
                            }
                            break;

                        case "[exhibits]":
                        case "[exhibits-embedded]":
                            {
                                // Images and videos are rendered into a temporary builder first,
                                // so the wrapper div is emitted only when there is something to
                                // embed.
                                if (tag.Exhibits.Count > 0)
                                {
                                    HtmlBuilder temp = new HtmlBuilder();
                                    _oc.ExhibitsHandler.AddTagExhibits(temp, tag, p, ExhibitPage.TagSetImage
                                        | ExhibitPage.TagSetVideo);

                                    if (temp.Length > 0)
                                    {
                                        _html.TagOpenStart("div")
                                             .AttributeClass(kEmbeddedClass, renderItem.Prefix).TagOpenEnd();
                                        _html.Append(temp.StringBuilder);
                                        _html.TagClose();
                                    }

                                    // Plain "[exhibits]" also adds thumbnails after the embedded
                                    // media; "[exhibits-embedded]" does not.
                                    if (renderItem.Template.Equals("[exhibits]"))
                                    {
                                        _oc.ExhibitsHandler.AddTagExhibits(_html, tag, p, ExhibitPage.TagSetThumbnail);
                                    }
                                }
                            }
                            break;

                        case "[exhibits-linked]":
                            {
                                if (tag.Exhibits.Count > 0)
                                {
                                    _oc.ExhibitsHandler.AddTagExhibits(_html, tag, p, ExhibitPage.TagSetThumbnail);
                                }
                            }
                            break;

                        case "[sentence]":
                            {
                                var sb = new StringBuilder();

                                items = SentenceItems.GetItems(p.Person, tag, p);
                                _oc.FormatSentence(items, sb);

                                // The start is adjusted before the emptiness check; this keyword
                                // applies the prefix and suffix but never the separator.
                                startOfSentence.AdjustSentenceStart(sb);

                                if (sb.Length > 0)
                                {
                                    if (_oc.ReplaceTagNewLines)
                                    {
                                        StringUtilities.ReplaceNewLinesWithBreak(sb, 0);
                                    }

                                    _html.Append(renderItem.Prefix);
                                    _html.Append(sb);
                                    _html.Append(renderItem.Suffix);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    var sb = new StringBuilder();

                    // A template whose first emitter is the CONTINUATION variable continues the
                    // previous text, so its sentence start is left unadjusted.
                    var firstEV = items[0] as EmitVariable;
                    bool isCont = firstEV != null && firstEV.VariableText.EqualsIgnoreCase("CONTINUATION");

                    _oc.FormatSentence(items, sb);
                    if (! isCont)
                    {
                        startOfSentence.AdjustSentenceStart(sb);
                    }

                    if (sb.Length > 0)
                    {
                        if (_oc.ReplaceTagNewLines)
                        {
                            StringUtilities.ReplaceNewLinesWithBreak(sb, 0);
                        }

                        _html.Append(renderItem.Prefix);
                        // The separator goes after the prefix and only when an earlier item
                        // produced output.
                        if (priorOutput)
                        {
                            _html.Append(renderItem.Separator);
                        }
                        _html.Append(sb);
                        _html.Append(renderItem.Suffix);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the subject, participant and tag names for context and
                // then rethrown unchanged.
                string moreInfo = string.Empty;

                PersonEntrySubject subject = context.Subject;
                if (subject != null)
                {
                    moreInfo = moreInfo + " Subject=" + subject.Person.Name.Format(null, PartsFormatType.Full);
                    moreInfo = moreInfo + " (#" + subject.Person.ID + ")";
                }

                Participant parti = context.Participant;
                if (parti != null)
                {
                    moreInfo = moreInfo + " Participant=" + parti.Person.Name.Format(null, PartsFormatType.Full);
                    moreInfo = moreInfo + " (#" + parti.Person.ID + ")";
                }

                if (tag != null)
                {
                    moreInfo = moreInfo + " Tag=" + tag.TagType.Label;
                }

                log.Error("Error rendering Cards Tag Set" + ";" + moreInfo);
                throw;
            }

            if (_html.Length > 0)
            {
                context.Html.Append(_html.StringBuilder);
            }

            return (_html.Length > 0);
        }

        /// <summary>
        /// For a fact tag whose participant is the principal only the year is shown; every other
        /// case shows the year and the age. The text is formatted straight into the builder.
        /// </summary>
        private void AddYearAge(Participant subject, TagSetTag tag, HtmlBuilder html)
        {
            html.TagOpenStart("div").AttributeClass("gs-cl-out").TagOpenEnd();

            List<IEmitter> items = tag.Tag.TagType.Group == TagGroup.Fact && subject.IsPrincipal ? _yearItems : _yearAndAgeItems;
            _oc.FormatSentence(items, html.StringBuilder);

            html.TagClose();
        }




        protected override void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb)
        {
        }

        /// <summary>
        /// Three elements are opened, but the canvas is closed at once, so CloseContainer needs to
        /// close only the list and the wrapper div.
        /// </summary>
        protected override void OpenContainer(HtmlBuilder html)
        {
            html.TagOpenStart("div").AttributeClass("gs-cl", this.containerClasses).TagOpenEnd();

            html.TagOpenStart("canvas").AttributeClass("gs-cl-canvas").TagOpenEnd().Append(string.Empty).TagClose();

            html.TagOpenStart("ul").AttributeClass("gs-cl-items").TagOpenEnd();
        }

        /// <summary>
        /// Closes the list and the wrapper, stores all accumulated markup as one text record, and
        /// clears the builder for the next subject.
        /// </summary>
        protected override void CloseContainer(HtmlBuilder html, PersonEntrySubject subject)
        {
            html.TagClose();
            html.TagClose();

            var record = new FormatDataText(html.ToString());
            subject.DataRecords.Add(record);
            html.Clear();
        }
    }
}
