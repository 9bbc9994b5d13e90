/*
 * Builds a person's family sections. It creates one FormatDataFamily record per family in which
 * the subject is a parent, holding the partner, numbered children, optional exhibits and a
 * label/value heading rendered from role templates. Initialize reads all settings once: section
 * titles, an optional family-section-note event type, a synthetic family tag type with subject,
 * partner and child roles, heading sentences, parent-relationship labels and name prefixes.
 * AddFormatData then runs three steps in order. GetFamilyWrappers collects families and may insert
 * a partnerless wrapper for a solo note event. AddHeadings fills headings and notes.
 * AddDataRecordsToSubject emits an optional title followed by the records.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;
using CalnoVia.Xml;

namespace GedSite
{
  internal class PersonEntryFamilySections : PersonEntry
  {
    protected static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
    /// <summary>
    /// Carries each family through the pipeline, so heading and note code can reach the subject,
    /// partner and participants alongside the record being built.
    /// </summary>
    private sealed class FamilyDataWrapper
    {
      public Person Subject;
      public Person Partner;
      public FormatDataFamily FamilyData;
      public Participants Participants;
      public Family Family;
    }

    public ChildListFormat ChildListFormat { get; private set; }

    /// <summary>
    /// GetFamilyWrapper tells children from partners by comparing participant.Role with these
    /// strings. The same values are handed to FamilyParticipants.
    /// </summary>
    private string roleSubject;	// for family section sentences
    private string rolePartner;
    private string roleChild;

    private bool showNonPrimary;

    /// <summary>
    /// A synthetic tag type that does not come from the database. Its only job is to give heading
    /// sentences the three family roles.
    /// </summary>
    private GenTagType     familyTagType;
    private RoleTemplate   _labelSentence;
    private RoleTemplate   _valueSentence;
    private FamilyParticipants familyParticipants;
    private FormatDataHeading  headingOneFamily;
    private FormatDataHeading  headingMultipleFamilies;
    private ParentRelationshipSets  labelSets;

    private PersonPrefix   _prefix;
    private bool           _prefixForChildren;
    private bool           _prefixForSpouses;
    /// <summary>
    /// Stays null when the note option is "none". Every note path is skipped while it is null.
    /// </summary>
    private GenTagType     _fsnTagType;

    public override void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
    {
      base.Initialize(outputContext, valueElement, id);

      // Read from the global settings rather than from this element.
      showNonPrimary = _pc.File.GetValueBoolean("people.show-non-primary-parents", false);
      InitializeSectionTitles(valueElement);
      InitializeFamilySectionNote(valueElement);
      InitializeFamilyTagType(valueElement);
      InitializeSentences(valueElement);
      InitializeParentLabelSets();
      InitializePrefix(valueElement);

      ChildListFormat = _pc.File.GetValueString(valueElement, "pe-item-family-sections.child-list-format").GetChildListFormat();
    }

    private void InitializeParentLabelSets()
    {
      labelSets = new ParentRelationshipSets(_pc);
    }

    private void InitializePrefix(XmlElement valueElement)
    {
      _prefix = new PersonPrefix(_oc, valueElement);
      if (_prefix.ShowPrefix)
      {
        // "all" enables prefixes for both children and spouses, while "children" or "spouses"
        // enables just one. Any other value leaves both false.
        string prefixFor = _pc.File.GetValueString(valueElement, "pe-item-family-sections.prefix-for");
        _prefixForChildren = prefixFor.Equals("all") || prefixFor.Equals("children");
        _prefixForSpouses = prefixFor.Equals("all") || prefixFor.Equals("spouses");
      }
    }

    private void InitializeSectionTitles(XmlElement valueElement)
    {
      // Without show-title, both headings stay null and AddDataRecordsToSubject adds no title.
      if (_pc.File.GetValueBoolean(valueElement, "pe-item-family-sections.show-title", false))
      {
        headingOneFamily = GetSectionTitle("strings-family-section.title-one-family");
        headingMultipleFamilies = GetSectionTitle("strings-family-section.title-multiple-families");
      }
    }

    private FormatDataHeading GetSectionTitle(string key)
    {
      string title = _pc.GetStringsValue(key);
      // A blank strings entry suppresses that title rather than adding an empty heading.
      if (string.IsNullOrEmpty(title))
      {
        return null;
      }
      return new FormatDataHeading(title);
    }

    private void InitializeFamilySectionNote(XmlElement valueElement)
    {
      string familySectionNote = _pc.File.GetValueString(valueElement, "pe-item-family-sections.fsn-event");
      if (familySectionNote.Equals("none"))
      {
        return;
      }

      // A failed lookup is only logged. Initialization continues instead of throwing.
      if (!Database.TagTypes.TryGetTagTypeByKey(familySectionNote, out _fsnTagType))
      {
        log.Error("Note Event Tag Type " + familySectionNote + " not found initializing Family Sections Person Entry Item");
      }
    }

    private void InitializeFamilyTagType(XmlElement valueElement)
    {
      // Roles are added in subject, partner, child order. Each is a no-template role paired with
      // its display label.
      familyTagType = new GenTagType("family", TagGroup.FAMILY, "Family");
      roleSubject = _pc.GetStringsValue("strings-family-heading-sentences.role-subject");
      familyTagType.AddRole(Role.NoTemplateRole(roleSubject, _pc.GetStringsValue("strings-family-heading-sentences.role-subject-label")));
      rolePartner = _pc.GetStringsValue("strings-family-heading-sentences.role-partner");
      familyTagType.AddRole(Role.NoTemplateRole(rolePartner, _pc.GetStringsValue("strings-family-heading-sentences.role-partner-label")));
      roleChild = _pc.GetStringsValue("strings-family-heading-sentences.role-child");
      familyTagType.AddRole(Role.NoTemplateRole(roleChild, _pc.GetStringsValue("strings-family-heading-sentences.role-child-label")));

      // Only the exact value "all-spouses" sets AllSpouses to true; any other value leaves it
      // false.
      bool allSpouses = _pc.File.GetValueString(valueElement, "pe-item-family-sections.spouses") == "all-spouses";
      familyParticipants = new FamilyParticipants(_oc);
      familyParticipants.AllSpouses = allSpouses;
      familyParticipants.RoleSubject = roleSubject;
      familyParticipants.RolePartner = rolePartner;
      familyParticipants.RoleChild = roleChild;
    }

    private void InitializeSentences(XmlElement valueElement)
    {
      // "children-of" and "family-n" use built-in strings. Any other option takes the label and
      // sentence templates from the element itself.
      switch (_pc.File.GetValueString(valueElement, "pe-item-family-sections.heading-option"))
      {
        case "children-of":
          _labelSentence = new RoleTemplate(UseFamilyLifespanFormat(_pc.GetStringsValue("strings-family-heading-sentences.children-of-label")));
          _valueSentence = new RoleTemplate(UseFamilyLifespanFormat(_pc.GetStringsValue("strings-family-heading-sentences.children-of-value")));
          break;

        case "family-n":
          _labelSentence = new RoleTemplate(UseFamilyLifespanFormat(_pc.GetStringsValue("strings-family-heading-sentences.family-n-label")));
          _valueSentence = new RoleTemplate(UseFamilyLifespanFormat(_pc.GetStringsValue("strings-family-heading-sentences.family-n-value")));
          break;

        default:
          _labelSentence = new RoleTemplate(UseFamilyLifespanFormat(_pc.File.GetValueString(valueElement, "pe-item-family-sections.heading-label")));
          _valueSentence = new RoleTemplate(UseFamilyLifespanFormat(_pc.File.GetValueString(valueElement, "pe-item-family-sections.heading-sentence")));
          break;
      }
    }

    private static string UseFamilyLifespanFormat(string sentence)
    {
      // Rewrites every ":LSP]" code as ":LSP:F]", so "[Partner:LSP]" becomes "[Partner:LSP:F]".
      // Other codes are left unchanged.
      return sentence.Replace(":LSP]", ":LSP:F]");
    }

    public override void AddFormatData(PersonEntrySubject subject)
    {
      // Headings and notes are written into each wrapper's FamilyData before the records are
      // appended to the subject.
      List<FamilyDataWrapper> familyWrappers = GetFamilyWrappers(subject.Person);
      AddHeadings(familyWrappers);
      AddDataRecordsToSubject(familyWrappers, subject);
    }

    private void AddDataRecordsToSubject(List<FamilyDataWrapper> familyWrappers, PersonEntrySubject subject)
    {
      // Zero families add nothing, not even a title.
      if (familyWrappers.Count == 1)
      {
        if (headingOneFamily != null)
        {
          subject.DataRecords.Add(headingOneFamily);
        }
      }
      else if (familyWrappers.Count > 1)
      {
        if (headingMultipleFamilies != null)
        {
          subject.DataRecords.Add(headingMultipleFamilies);
        }
      }

      // Records are added in wrapper order, which includes any solo-note wrapper inserted by date.
      for (int wrapperIndex = 0; wrapperIndex < familyWrappers.Count; wrapperIndex++)
      {
        subject.DataRecords.Add(familyWrappers[wrapperIndex].FamilyData);
      }
    }

    private List<FamilyDataWrapper> GetFamilyWrappers(Person subject)
    {
      List<FamilyDataWrapper> familyWrappers = new List<FamilyDataWrapper>();
      // Families arrive already filtered by FamilyParticipants, which was configured with
      // AllSpouses and the role names.
      List<Family> families = familyParticipants.GetFilteredFamiliesOfParent(subject);
      for (int familyIndex = 0; familyIndex < families.Count; familyIndex++)
      {
        Family family = families[familyIndex];
        var wrapper = GetFamilyWrapper(family, subject);
        if (wrapper != null)
        {
          familyWrappers.Add(wrapper);
        }
      }

      // A subject-only note event is looked for only when a note type is configured.
      if (_fsnTagType != null)
      {
        AddSoloFsnWrapper(subject, familyWrappers);
      }

      return familyWrappers;
    }

    private void AddSoloFsnWrapper(Person subject, List<FamilyDataWrapper> wrappers)
    {
      // A null partner makes the search match a primary note event that has no other principal.
      var soloFsn = GetFsnEventForPartner(subject, null);
      if (soloFsn != null)
      {
        FamilyDataWrapper soloFamilyWrapper = GetSoloFamilyWrapper(subject, wrappers);

        if (soloFamilyWrapper != null)
        {
          // The dummy family takes the note's sort date so it can be placed among the real
          // families.
          soloFamilyWrapper.Family.AssignSortDate(soloFsn.SortDate);
          bool isAdded = false;
          foreach (var wrapper in wrappers)
          {
            // The wrapper goes before the first family whose sort date compares lower-than. With
            // families sorted 1900 and 1920 and a note at 1910, it lands between them. The loop
            // breaks right after Insert, so the list is never enumerated after it changes.
            if (soloFamilyWrapper.Family.SortDate.CompareTo(wrapper.Family.SortDate) == -1)
            {
              wrappers.Insert(wrappers.IndexOf(wrapper), soloFamilyWrapper);
              isAdded = true;
              break;
            }
          }
          if (!isAdded)
          {
            // No later family was found, so the solo wrapper goes last.
            wrappers.Add(soloFamilyWrapper);
          }
        }
      }
    }

    /// <summary>
    /// Builds a partnerless wrapper with an empty child list and no exhibits. It returns null when
    /// any existing wrapper already lacks a partner.
    /// </summary>
    private static FamilyDataWrapper GetSoloFamilyWrapper(Person subject, List<FamilyDataWrapper> wrappers)
    {
      // If there is an existing wrapper with no partner they seem likely the one we need
      foreach (var wrapper in wrappers)
      {
        if (wrapper.Partner == null)
        {
          return null;
        }
      }

      // Create a dummy family with no spouse so we can sort on the end date
      var family = new Family(-1);
      // The subject is the only participant, so GetFsnEvent later sees a null Partner and matches
      // the solo note.
      family.Participants.Add(new Participant(subject, Participant.CodeByGenderForParent(subject), true, "Subject"));
      return new FamilyDataWrapper
      {
        Subject = subject,
        Partner = null,
        FamilyData = new FormatDataFamily(null, new List<FormatDataPersonChild>(), null),
        Family = family,
        Participants = family.Participants
      };
    }

    private FamilyDataWrapper GetFamilyWrapper(Family family, Person subject)
    {
      FormatDataPersonPartner partner = null;
      Person partnerPerson = null;
      List<FormatDataPersonChild> children = new List<FormatDataPersonChild>();

      // Participants with neither role are ignored. Children are numbered in participant order.
      foreach (var participant in family.Participants)
      {
        if (participant.Role == roleChild)
        {
          // children.Count + 1 gives a 1-based position, so the third child gets 3.
          FormatDataPersonChild child = GetPersonRecord(subject, participant, children.Count + 1) as FormatDataPersonChild;
          if (_prefix.ShowPrefix && _prefixForChildren)
          {
            child.ShowPrefix = true;
            child.Prefix = _prefix.GetPrefix(participant.Person);
          }
          children.Add(child);
        }
        else if (participant.Role == rolePartner)
        {
          // If a family lists several partners, the last one replaces the earlier ones.
          partnerPerson = participant.Person;
          partner = GetPersonRecord(subject, participant, 0) as FormatDataPersonPartner;
          if (_prefix.ShowPrefix && _prefixForSpouses)
          {
            partner.ShowPrefix = true;
            partner.Prefix = _prefix.GetPrefix(participant.Person);
          }
        }
      }
      return new FamilyDataWrapper
      {
        Subject = subject,
        Partner = partnerPerson,
        FamilyData = new FormatDataFamily(partner, children, GetFamilyExhibits(family, subject)),
        Family = family,
        Participants = family.Participants
      };
    }

    private FormatDataExhibits GetFamilyExhibits(Family family, Person subject)
    {
      // Skips the builder entirely when the database has no family exhibits or this family has
      // none.
      if (!Database.HasFamilyExhibits 
      || family.Exhibits.Count < 1)
      {
        return null;
      }

      HtmlBuilder exhibitsBuilder = new HtmlBuilder(){ IsXHtml = _oc.IsXHtml };
      _oc.ExhibitsHandler.AddFamilyExhibits(exhibitsBuilder, family, subject);
      // If the handler wrote nothing, null is returned instead of an empty exhibits record.
      if (exhibitsBuilder.StringBuilder.Length > 0)
      {
        return new FormatDataExhibits(FormatDataExhibitsSection.Family, exhibitsBuilder.ToString(), PrimaryStatusFilter.All, false);
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// number counts every wrapper, including those whose heading came from a note, so the Nth
    /// family always gets N.
    /// </summary>
    private void AddHeadings(List<FamilyDataWrapper> families)
    {
      if (families.Count == 0)
        return;

      // Set these temporarily to the family section date and lifespan formats
      int number = 0;
      // The entry date and lifespan formats are swapped for the family-section ones during
      // formatting. The finally block restores them even if formatting throws.
      GenDateFormat df = _oc.DateFormats.PersonEntryDate;
      GenLifespanFormat lsp = _oc.DateFormats.PersonEntryLifespan;
      _oc.DateFormats.PersonEntryDate = _oc.DateFormats.FamilySectionDate;
      _oc.DateFormats.PersonEntryLifespan = _oc.DateFormats.FamilySectionLifespan;

      var sb = StringBuilderPool.Get();
      try
      {
        // The subject is pushed once for all families and popped in the finally block.
        _oc.SubjectPush(families[0].Subject);
        foreach (var family in families)
        {
          number++;

          if (_fsnTagType != null)
          {
            AddFamilySectionNote(family);
            // When a note supplied a heading, the label and value sentences are skipped for that
            // family.
            if (!family.FamilyData.Heading.IsNullOrEmpty())
            {
              continue;
            }
          }

          var tagData = new TagEvent(familyTagType);
          tagData.Participants = family.Participants;
          tagData.Date = family.Family?.Marriage?.Date;
          // Number is set only when there are several families, so a lone family's heading carries
          // no number.
          if (families.Count > 1)
          {
            tagData.Memo["Number"] = number.ToString(); //Not the word "ordinal" because that changes the resource key in TagEvent.GetStrings()
          }

          _oc.SentenceDispatcher.VariableContext.Tag = tagData;
          // Reset before each sentence so the previous sentence's state does not carry over.
          _oc.SentenceDispatcher.VariableContext.LastNamed = null;
          _oc.FormatSentence(_labelSentence.GetItems(_oc.Parser), sb);
          family.FamilyData.Label = sb.ToString();
          // The pooled builder is cleared after each use so the label and value do not run
          // together.
          sb.Clear();
          _oc.SentenceDispatcher.VariableContext.LastNamed = null;
          _oc.FormatSentence(_valueSentence.GetItems(_oc.Parser), sb);
          family.FamilyData.Value = sb.ToString();
          sb.Clear();
        }
      }
      finally
      {
        _oc.SubjectPop();
        _oc.DateFormats.PersonEntryDate = df;
        _oc.DateFormats.PersonEntryLifespan = lsp;
        StringBuilderPool.Return(sb);
      }
    }

    /// <summary>
    /// Formats the note event as sentence text plus exhibits. The result is then split on the
    /// heading and note marker codes into FamilyData.Heading and FamilyData.Note.
    /// </summary>
    private void AddFamilySectionNote(FamilyDataWrapper familyWrapper)
    {
      var fsn = GetFsnEvent(familyWrapper);
      if (fsn == null)
      {
        return;
      }

      var subject = familyWrapper.Subject;
      var participant = fsn.Participants.Get(subject);

      _oc.SentenceDispatcher.VariableContext.Tag = fsn;
      List<IEmitter> sentenceItems = _oc.SentenceItems.GetItems(subject, fsn, participant);
      if (sentenceItems != null)
      {
        StringBuilder text = new StringBuilder(); // Not making this RefStringBuilder from CalnoVia.Utility.Pools because of code below
        HtmlBuilder exhibits = new HtmlBuilder();

        // Newline replacement later starts from this offset in text.
        int htmlTextStart = text.Length;
        _oc.SentenceDispatcher.VariableContext.IsContinued = false;
        _oc.FormatSentence(sentenceItems, text);
        if (text.Length > 0)
        {
          // When embedded exhibits go first, they are written before the text. Their "gs-img "
          // class gets gs-img-pre added, but only within the newly written range.
          if (_oc.EmbeddedExhibitsFirst && fsn.Exhibits.Count > 0)
          {
            int start = exhibits.StringBuilder.Length;
            _oc.ExhibitsHandler.AddTagExhibits(exhibits, fsn, participant, ExhibitPage.Embedded);
            if (exhibits.StringBuilder.Length > start)
            {
              exhibits.StringBuilder.Replace("\"gs-img ", "\"gs-img gs-img-pre ", start, exhibits.StringBuilder.Length - start);
            }
          }

          AddCitationReferences(subject, fsn, text);

          // A trailing space separates the sentence text from the exhibits appended after it.
          text.Append(" ");

          if (_oc.ReplaceTagNewLines)
          {
            StringUtilities.ReplaceNewLinesWithBreak(text, htmlTextStart);
          }
          // The text goes after any leading exhibits. Iteration exhibits follow it, and embedded
          // ones come last unless they were already placed first.
          exhibits.Append(text);

          _oc.ExhibitsHandler.AddTagExhibits(exhibits, fsn, participant, ExhibitPage.Iteration);
          if (!_oc.EmbeddedExhibitsFirst)
          {
            _oc.ExhibitsHandler.AddTagExhibits(exhibits, fsn, participant, ExhibitPage.Embedded);
          }
        }
        if (exhibits.Length > 0)
        {
          string noteText = exhibits.ToString().Trim();
          int headingStart = noteText.IndexOf(RoleTemplate.kFsnHeadingCode);
          int noteStart = noteText.IndexOf(RoleTemplate.kFsnNoteCode);
          // The heading runs from the end of the heading code up to the note code, or to the end
          // of the text. If the code ends at 5 and the note code starts at 12, headingSize is 7.
          // If the note code comes first, the size is negative and no heading is set.
          if (headingStart != -1)
          {
            headingStart += RoleTemplate.kFsnHeadingCode.Length;
            int headingSize = noteStart == -1 ? noteText.Length - headingStart : noteStart - headingStart;
            if (headingSize > 0)
            {
              familyWrapper.FamilyData.Heading = noteText.Substring(headingStart, headingSize);
            }
          }
          if (noteStart != -1)
          {
            noteStart += RoleTemplate.kFsnNoteCode.Length;
            int noteSize = noteText.Length - noteStart;
            // A note that is only "." counts as empty and is not stored.
            if (noteSize == 1 && noteText[noteStart] == '.')
            {
              noteSize = 0;
            }
            if (noteSize > 0)
            {
              familyWrapper.FamilyData.Note = noteText.Substring(noteStart, noteSize);
            }
          }
        }
      }
    }

    private TagEvent GetFsnEvent(FamilyDataWrapper familyWrapper)
    {
      // A partner hidden by the person filter suppresses the note for that family.
      if (familyWrapper.Partner != null 
      && !_oc.PersonFilter.ShowTagFsn(familyWrapper.Partner))
      {
        return null;
      }
      return GetFsnEventForPartner(familyWrapper.Subject, familyWrapper.Partner);
    }

    private TagEvent GetFsnEventForPartner(Person subject, Person partner)
    {
      List<Tag> tags = subject.Tags;
      for (int tagIndex = 0; tagIndex < tags.Count; tagIndex++)
      {
        // Only events of the configured note type in which the subject is primary qualify. The
        // first match in tag order wins.
        if (tags[tagIndex] is TagEvent tag 
        && tag.TagType == _fsnTagType 
        && tag.Participants.Get(subject).IsPrimary)
        {
          // An event with no other principal matches only the solo case. Otherwise, the other
          // principal must be primary and must be this partner.
          Participant other = tag.Participants.GetOtherPrincipal(subject);
          if (other == null)
          {
            if (partner == null)
            {
              return tag;
            }
          }
          else if (other.IsPrimary && other.Person == partner)
          {
            return tag;
          }
        }
      }
      return null;
    }

    private FormatDataPerson GetPersonRecord(Person subject, Participant participant, int number)
    {
      var person = participant.Person;
      string name = person.Name.Format(null, PartsFormatType.Inner);
      string lifespan = string.Empty;
      // Lifespan is left empty for people the filter hides in HTML output, though their name and
      // link are still produced.
      if (_oc.PersonFilter.ShowPersonByArea(person, PersonFilterArea.Html))
      {
        lifespan = _oc.DateFormats.FamilySectionLifespan.Format(person.Birth, person.Death);
      }
      if (participant.Role == roleChild)
      {
        // True when the child has at least one visible child in any family where they are a
        // parent.
        bool isParent = GetChildrenCount(person) > 0;
        string label = GetChildLabel(subject, participant);
        return new FormatDataPersonChild(participant, _oc.NameIcons.GetIcons(NameIconContext.ChildName, person, _oc.PersonLink.GetLinkOrName(person.ID, name)), lifespan, participant.IsPrimary, showNonPrimary, number, isParent, label);
      }
      else // partner
      {
        return new FormatDataPersonPartner(person, _oc.PersonLink.GetLinkOrName(person.ID, name), lifespan);
      }
    }

    private string GetChildLabel(Person subject, Participant participant)
    {
      // Subject gender 'F' selects the mother label; any other value uses the father label.
      string relation = (subject.Gender == 'F') ? participant.LabelMother : participant.LabelFather;
      if (relation.IsNullOrEmpty())
      {
        return string.Empty;
      }
      ParentRelationshipSet set;
      if (labelSets.TryGetValue(relation, out set))
      {
        // A child of gender 'F' gets the daughter term and everyone else the son term. A relation
        // with no matching set yields an empty label.
        if (participant.Person.Gender == 'F')
        {
          return set.Daughter;
        }
        else
        {
          return set.Son;
        }
      }
      return string.Empty;
    }

    private int GetChildrenCount(Person person)
    {
      List<Family> families = person.Families;
      int count = 0;
      for (int familyIndex = 0; familyIndex < families.Count; familyIndex++)
      {
        Family family = families[familyIndex];
        if (family.Participants.IsParent(person))
        {
          // Counts child participants that pass the family-section filter. A child appearing in
          // two such families is counted twice, which is harmless because only a count above zero
          // is used.
          for (int participantIndex = 0; participantIndex < family.Participants.Count; participantIndex++)
          {
            if (GetChildrenFilter(family.Participants[participantIndex]))
            {
              count++;
            }
          }
        }
      }
      return count;
    }

    private bool GetChildrenFilter(Participant participant)
    {
      if (participant.IsChild
      && _oc.PersonFilter.ShowPersonByArea(participant.Person, PersonFilterArea.FamilySection))
      {
        return true;
      }
      return false;
    }
  }
}
