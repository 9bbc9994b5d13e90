using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite
{
    /// <summary>
    /// Base of the person entries that show a set of the subject's tags (body text, blocks, cards).
    /// Tag sets claim tags in selection-priority order: SelectTags takes the tags this set's filter
    /// accepts out of the shared list, so a tag appears in one set only. AddFormatData then renders
    /// the claimed tags, sorted as the item says, between OpenContainer and CloseContainer.
    /// </summary>
    internal abstract class PersonEntryTagSet : PersonEntry, IComparable<PersonEntryTagSet>
    {
        protected const string kCssClassGsTag = "gs-tag-";

        protected FormatDataHeading? titleDataReccord;
        protected string containerClasses = string.Empty;
        protected StartOfSentence startOfSentence = new(false);
        protected RoleTemplate headingSentence = new(string.Empty);

        private readonly HtmlBuilder _html = new();
        private XmlElement _valueElement;
        private string _filterType = "all";
        private HashSet<string> _filterTagTypes = new(StringComparer.OrdinalIgnoreCase);
        private string _filterPrimary = "both";
        private string _filterWitnessed = "both";
        private TagPredicateCriteria _criteria;
        private string _sort = "by-date";
        private VirtualTags? _virtualTags;

        public string Title { get; protected set; } = string.Empty;

        /// <summary>The tags claimed for the current person.</summary>
        public List<TagSetTag> Tags { get; } = new();

        /// <summary>Position among the tag sets of the page, in entry order.</summary>
        public int DisplaySequence { get; set; }

        /// <summary>Lower numbers claim tags first.</summary>
        public int SelectionPriority { get; protected set; }

        protected SentenceItems SentenceItems => _oc.SentenceItems;

        public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            base.Initialize(outputContext, valueElement, id);
            _valueElement = valueElement;
            var file = _pc.File;

            headingSentence = new RoleTemplate(_pc.GetStringsValue("strings-person-entry.heading-tag-sentence"));
            InitializeLabels(valueElement, out string title, out _);
            Title = title;
            SelectionPriority = file.GetValueInt(valueElement, Key.Contains("body") ? "item.body-select-priority" : "item.panel-select-priority");

            _filterType = file.GetValueString(valueElement, "item.tag-filter-type");
            _filterPrimary = file.GetValueString(valueElement, "item.tag-filter-primary");
            _filterWitnessed = file.GetValueString(valueElement, "item.tag-filter-witnessed");
            XmlElement? tagList = file.GetValueElement(valueElement, "item.tag-filter-tag-list");
            if (tagList != null)
            {
                foreach (XmlElement item in tagList.SelectNodes("item[@k]")!)
                {
                    _filterTagTypes.Add(item.GetAttribute("k"));
                }
            }
            _sort = file.GetValueString(valueElement, "item.tag-set-sort");
            // The event and name filter trees that the tag filter wizard and the file converter write.
            _criteria = new TagPredicateCriteria(_pc, valueElement);

            containerClasses = ("gs-pe-tag-set " + file.GetValueString(valueElement, "item.css-class")).Trim();

            if (file.GetValueBoolean(valueElement, "pe-item-tag-set-virtual.enabled", false))
            {
                _virtualTags = new VirtualTags(outputContext)
                {
                    AddChildBirth = file.GetValueBoolean(valueElement, "pe-item-tag-set-virtual.child-birth", false),
                    AddChildDeath = file.GetValueBoolean(valueElement, "pe-item-tag-set-virtual.child-death", false),
                    AddParentDeath = file.GetValueBoolean(valueElement, "pe-item-tag-set-virtual.parent-death", false),
                    AddPartnerDeath = file.GetValueBoolean(valueElement, "pe-item-tag-set-virtual.partner-death", false),
                    AddSpouseDeath = file.GetValueBoolean(valueElement, "pe-item-tag-set-virtual.spouse-death", false),
                };
            }
        }

        /// <summary>Orders by selection priority, then by display sequence.</summary>
        public int CompareTo(PersonEntryTagSet? other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = SelectionPriority.CompareTo(other.SelectionPriority);
            return result != 0 ? result : DisplaySequence.CompareTo(other.DisplaySequence);
        }

        /// <summary>
        /// Moves the tags this set accepts for the person from the shared list into Tags, adds the
        /// set's virtual tags, and sorts them.
        /// </summary>
        public void SelectTags(Person person, List<TagSetTag> tags)
        {
            Tags.Clear();
            for (int i = 0; i < tags.Count; i++)
            {
                if (Accepts(person, tags[i]))
                {
                    Tags.Add(tags[i]);
                    tags.RemoveAt(i);
                    i--;
                }
            }

            _virtualTags?.AddVirtualTags(Tags, person);
            Sort();
        }

        private bool Accepts(Person person, TagSetTag tagSetTag)
        {
            Tag tag = tagSetTag.Tag;
            switch (_filterType)
            {
                case "bmdb-only":
                    if (tag.TagType.Group is not (TagGroup.Birth or TagGroup.Baptism or TagGroup.Marriage or TagGroup.Death or TagGroup.Burial))
                    {
                        return false;
                    }
                    break;
                case "selected":
                    if (!_filterTagTypes.Contains(tag.TagType.Key))
                    {
                        return false;
                    }
                    break;
            }

            Participant? participant = tag.Participants.Get(person);
            if (participant == null)
            {
                return false;
            }
            if (_filterPrimary == "primary-only" && !participant.IsPrimary || _filterPrimary == "not-primary" && participant.IsPrimary)
            {
                return false;
            }
            if (_filterWitnessed == "principal-only" && !participant.IsPrincipal || _filterWitnessed == "witness-only" && participant.IsPrincipal)
            {
                return false;
            }
            return _criteria.Filter(participant, tag);
        }

        private void Sort()
        {
            Comparison<TagSetTag> byDate = (a, b) => a.Tag.SortDate.CompareTo(b.Tag.SortDate);
            switch (_sort)
            {
                case "by-tag-group-and-date":
                    StableSort((a, b) =>
                    {
                        int result = a.Tag.TagType.Group.CompareTo(b.Tag.TagType.Group);
                        return result != 0 ? result : byDate(a, b);
                    });
                    break;
                case "by-tag-label-and-date":
                    StableSort((a, b) =>
                    {
                        int result = string.Compare(a.Tag.TagType.Label, b.Tag.TagType.Label, StringComparison.CurrentCultureIgnoreCase);
                        return result != 0 ? result : byDate(a, b);
                    });
                    break;
                default:
                    StableSort(byDate);
                    break;
            }
        }

        /// <summary>Sorts Tags keeping the order of tags that compare equal.</summary>
        private void StableSort(Comparison<TagSetTag> comparison)
        {
            var sorted = Tags.OrderBy(t => t, Comparer<TagSetTag>.Create(comparison)).ToList();
            Tags.Clear();
            Tags.AddRange(sorted);
        }

        /// <summary>
        /// The title heading (when shown), then the container with one ProcessTag per tag; a heading
        /// tag goes through ProcessTableHeadingTag instead.
        /// </summary>
        public override void AddFormatData(PersonEntrySubject subject)
        {
            if (Tags.Count == 0)
            {
                return;
            }
            if (titleDataReccord != null)
            {
                subject.DataRecords.Add(titleDataReccord);
            }

            _oc.SubjectPush(subject.Person);
            try
            {
                OpenContainer(_html);
                foreach (TagSetTag tag in Tags)
                {
                    var sb = new StringBuilder();
                    _oc.SentenceDispatcher.VariableContext.Tag = tag.Tag;
                    _oc.SentenceDispatcher.VariableContext.LastNamed = null;
                    if (tag.Tag.IsHeadingTag())
                    {
                        ProcessTableHeadingTag(subject, tag, _html, sb);
                    }
                    else
                    {
                        // A sentence whose template starts with the continuation variable carries on
                        // the sentence before it.
                        var items = SentenceItems.GetItems(subject.Person, tag.Tag, tag.Tag.Participants.Get(subject.Person)!);
                        ProcessTag(subject, tag, _html, sb, items != null && VariableExtensions.IsContinuation(items));
                    }
                }
                CloseContainer(_html, subject);
            }
            finally
            {
                _oc.SubjectPop();
                _html.Clear();
            }
        }

        protected abstract void ProcessTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb, bool isContinued);

        protected abstract void ProcessTableHeadingTag(PersonEntrySubject subject, TagSetTag tag, HtmlBuilder html, StringBuilder sb);

        protected abstract void OpenContainer(HtmlBuilder html);

        protected abstract void CloseContainer(HtmlBuilder html, PersonEntrySubject subject);

        protected void AddHeading(PersonEntrySubject subject, HtmlBuilder html, string text)
        {
            subject.DataRecords.Add(new FormatDataHeading(text));
        }

        protected void AddTagRecord(PersonEntrySubject subject, FormatDataTag record)
        {
            subject.DataRecords.Add(record);
        }

        /// <summary>
        /// Formats the subject's sentence for the tag into sb. Returns false, with nothing added,
        /// when the tag has no sentence, the sentence is blank, or the sentence suppressed the tag.
        /// </summary>
        protected bool FormatTagSentence(PersonEntrySubject subject, TagSetTag tag, StringBuilder sb, bool isContinued)
        {
            Participant? participant = tag.Tag.Participants.Get(subject.Person);
            var items = SentenceItems.GetItems(subject.Person, tag.Tag, participant!);
            if (items == null)
            {
                return false;
            }
            int start = sb.Length;
            _oc.SentenceDispatcher.VariableContext.IsContinued = isContinued;
            _oc.FormatSentence(items, sb);
            if (_oc.SentenceDispatcher.VariableContext.TagSuppressed)
            {
                sb.Length = start;
                return false;
            }
            if (!VariableExtensions.IsContinuation(items))
            {
                startOfSentence.AdjustSentenceStart(sb);
            }
            if (_oc.ReplaceTagNewLines)
            {
                StringUtilities.ReplaceNewLinesWithBreak(sb, start);
            }
            // A sentence of white space only is no sentence.
            for (int i = start; i < sb.Length; i++)
            {
                if (!char.IsWhiteSpace(sb[i]))
                {
                    return true;
                }
            }
            sb.Length = start;
            return false;
        }

        /// <summary>"none" gives no class; any other value v gives "gs-clear-v".</summary>
        protected string GetClearClass(string key = "item.clear")
        {
            string clear = _pc.File.GetValueString(_valueElement, key);
            return clear.Equals("none") ? string.Empty : "gs-clear-" + clear;
        }
    }
}
