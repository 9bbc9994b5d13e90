/*
 * Adds synthetic events to a person's tag list for the deaths of parents, spouses or partners and
 * for the births and deaths of children, with the person as a witness. The constructor builds one
 * GenTagType per event kind from localized strings. The caller sets the Add switches and then
 * calls AddVirtualTags, which gathers the person's families and children and hands off to one
 * helper per kind. Each helper copies the relative's date, sort date and place into a new event
 * built by GetEvent, and skips events the person already takes part in.
 */
using System;
using System.Collections.Generic;
using CalnoVia.Genealogy;
using CalnoVia.Properties;

namespace GedSite
{
	/// <summary>
	/// Assembles the virtual tags for a <see cref="Person"/>.
	/// Virtual tags are structured events that are not recorded in the GEDCOM file, but are produced during HTML output.
	/// </summary>
	internal class VirtualTags
	{
		private const string kRolePrincipal = "Principal";

		private readonly GenTagType _birthOfChild;
		private readonly GenTagType _deathOfChild;
		private readonly GenTagType _deathOfParent;
		private readonly GenTagType _deathOfPartner;
		private readonly GenTagType _deathOfSpouse;

		private readonly OutputContext _outputContext;
		private readonly FamilyParticipants _familyParticipants;

		private readonly string _witnessRole;



		public VirtualTags(OutputContext outputContext)
		{
			_outputContext = outputContext;

			_familyParticipants = new FamilyParticipants(outputContext);

			PropertiesContext propertiesContext = outputContext.PropertiesContext;

			// This must be read before the GetTagType calls below, which use it as the role name.
			_witnessRole = propertiesContext.GetStringsValue("strings-virtual-witnesses.witness-role");
			_birthOfChild = GetTagType(propertiesContext, "child-birth");
			_deathOfChild = GetTagType(propertiesContext, "child-death");
			_deathOfParent = GetTagType(propertiesContext, "parent-death");
			_deathOfPartner = GetTagType(propertiesContext, "partner-death");
			_deathOfSpouse = GetTagType(propertiesContext, "spouse-death");
		}



		/// <summary>
		/// Only AddVirtualTags reads these switches, and they default to false, so each kind stays
		/// off until the caller sets it.
		/// </summary>
		public bool AddParentDeath { get; internal set; }

		public string ParentDeathTemplate { get; internal set; }

		public bool AddSpouseDeath { get; internal set; }

		public string SpouseDeathTemplate { get; internal set; }

		public bool AddPartnerDeath { get; internal set; }

		public string PartnerDeathTemplate { get; internal set; }

		public bool AddChildDeath { get; internal set; }

		public string ChildDeathTemplate { get; internal set; }

		public bool AddChildBirth { get; internal set; }

		public string ChildBirthTemplate { get; internal set; }




		private GenTagType GetTagType(PropertiesContext propertiesContext, string prefix)
		{
			string label = propertiesContext.GetStringsValue("strings-virtual-witnesses", prefix + "-label");
			// Spaces are removed from the label to form the type name; for example, the label
			// "Birth of child" gives "virtualBirthofchild".
			GenTagType tagType = new GenTagType("virtual" + label.Replace(" ", string.Empty), TagGroup.Virtual, label);
			RoleTemplate template = new RoleTemplate(propertiesContext.GetStringsValue("strings-virtual-witnesses", prefix));
			// The same template serves the all, female and male forms, so the wording does not
			// vary by sex.
			tagType.AddRole(new Role(_witnessRole, _witnessRole)
				{
					AllTemplate = template, 
					FemaleTemplate = template, 
					MaleTemplate = template
				});
			return tagType;
		}


		public void AddVirtualTags(List<TagSetTag> tags, Person subject)
		{
			List<Family> families = subject.GetFamiliesWhereParent();
			Participants allChildren = _familyParticipants.GetChildren(families, ChildrenFilter);
			int birthYear = GetYear(subject.Birth);
			int deathYear = GetYear(subject.Death);
			// A missing year is estimated from the other with an 80-year span. Birth 1900 with no
			// death gives 1900 to 1980; death 1950 with no birth gives 1870 to 1950.
			if (birthYear > 0 && deathYear == 0)
			{
				deathYear = birthYear + 80;
			}

			if (deathYear > 0 && birthYear == 0)
			{
				birthYear = deathYear - 80;
			}

			if (AddParentDeath)
			{
				AddParentDeathTags(tags, subject);
			}

			if (AddSpouseDeath || AddPartnerDeath)
			{
				AddPartnerDeathTags(tags, subject, families);
			}

			if (AddChildBirth)
			{
				AddChildBirthTags(tags, subject, allChildren);
			}

			// Child deaths need a year window, so they are skipped when neither the birth nor the
			// death year is known. Child births have no window.
			if (birthYear > 0 && deathYear > 0 && AddChildDeath)
			{
				AddChildDeathTags(tags, subject, allChildren, birthYear, deathYear);
			}
		}

		private void AddChildBirthTags(List<TagSetTag> tags, Person subject, Participants children)
		{
			for (int i = 0; i < children.Count; i++)
			{
				Participant participant = children[i];
				TagEvent tagEvent = participant.Person.Birth;
				// Skips children with no dated birth, and births the subject already takes part
				// in, so no duplicate is added.
				if (tagEvent != null && tagEvent.Date.Year > 0 && tagEvent.Participants.Get(subject) == null)
				{
					tags.Add(new TagSetTag(GetEvent(_birthOfChild, tagEvent, subject, participant.Person)));
				}
			}
		}

		private bool ChildrenFilter(Participant participant)
		{
			return _familyParticipants.GetPrimaryChildrenFilter(participant);
		}

		private void AddChildDeathTags(List<TagSetTag> tags, Person subject, Participants children, int startYear, int endYear)
		{
			for (int i = 0; i < children.Count; i++)
			{
				Participant participant = children[i];
				TagEvent tagEvent = participant.Person.Death;
				int year = tagEvent != null ? tagEvent.Date.Year : 0;
				// Only deaths between the subject's birth and death years, inclusive and possibly
				// estimated, are added.
				if (year > 0 && year >= startYear && year <= endYear && tagEvent.Participants.Get(subject) == null)
				{
					tags.Add(new TagSetTag(GetEvent(_deathOfChild, tagEvent, subject, participant.Person)));
				}
			}
		}

		private void AddParentDeathTags(List<TagSetTag> tags, Person subject)
		{
			// The father's tag is appended before the mother's.
			if (subject.Father != null)
			{
				AddParentDeathTag(tags, subject, subject.Father);
			}

			if (subject.Mother != null)
			{
				AddParentDeathTag(tags, subject, subject.Mother);
			}
		}

		private void AddParentDeathTag(List<TagSetTag> tags, Person subject, Person parent)
		{
			TagEvent tagEvent = parent.Death;
			if (tagEvent != null && tagEvent.Date.Year > 0)
			{
				if (tagEvent.Participants.Get(subject) != null)
				{
					// If this person already participated in the death event, don't add the virtual tag.
					return;
				}

				tags.Add(new TagSetTag(GetEvent(_deathOfParent, tagEvent, subject, parent)));
			}
		}

		private TagEvent GetEvent(GenTagType tagType, TagEvent tagEvent, Person subject, Person principal)
		{
			// The subject becomes the witness under the configured role, and the relative becomes
			// the principal.
			Participants participants = new Participants
				{
					new Participant(subject, ParticipantCode.Witness, false, _witnessRole), 
					new Participant(principal, ParticipantCode.Principal, true, kRolePrincipal),
				};
			TagEvent virtualEvent = new TagEvent(tagType)
				{
					Participants = participants, 
					Date = tagEvent.Date, 
					SortDate = tagEvent.SortDate, 
					Place = tagEvent.Place
				};
			return virtualEvent;
		}

		private void AddPartnerDeathTags(List<TagSetTag> tags, Person subject, List<Family> families)
		{
			for (int i = 0; i < families.Count; i++)
			{
				Family family = families[i];
				if (family.Participants.IsParent(subject))
				{
					Participant partner = family.Participants.GetSpouseOf(subject);
					// Requires a recorded death the subject is not already part of, a partner who
					// is shown in person text, and the switch that matches the family kind:
					// AddSpouseDeath when the family has a marriage, otherwise AddPartnerDeath.
					if (partner != null && partner.Person.Death != null && partner.Person.Death.Participants.Get(subject) == null && _outputContext.PersonFilter.ShowPersonByArea(partner.Person, PersonFilterArea.PersonText) && (family.Marriage != null ? AddSpouseDeath : AddPartnerDeath))
					{
						if (family.Marriage != null)
						{
							TagEvent spouseDeath = GetEvent(_deathOfSpouse, partner.Person.Death, subject, partner.Person);
							if (IsFormerSpouse(subject, partner.Person))
							{
								// Marks the event with a Former memo when the last marriage or
								// divorce event with this spouse is a divorce.
								spouseDeath.Memo["Former"] = "T";
							}

							tags.Add(new TagSetTag(spouseDeath));
						}
						else
						{
							tags.Add(new TagSetTag(GetEvent(_deathOfPartner, partner.Person.Death, subject, partner.Person)));
						}
					}
				}
			}
		}

		private static bool IsFormerSpouse(Person subject, Person spouse)
		{
			// Later matching events overwrite earlier ones, so the result depends on the last
			// marriage or divorce with this spouse in tag order. No match leaves 0, which gives
			// false.
			TagGroup tagGroup = 0;
			for (int i = 0; i < subject.Tags.Count; i++)
			{
				TagEvent tagEvent = subject.Tags[i] as TagEvent;
				if (tagEvent != null && tagEvent.Participants.Count >= 2)
				{
					if (tagEvent.TagType.Group == TagGroup.Marriage || tagEvent.TagType.Group == TagGroup.Divorce)
					{
						Participant participant = tagEvent.Participants.GetOtherPrincipal(subject);
						if (participant != null && participant.Person == spouse)
						{
							tagGroup = tagEvent.TagType.Group;
						}
					}
				}
			}

			return tagGroup == TagGroup.Divorce;
		}

		private static int GetYear(TagEvent tag)
		{
			// A null event gives 0, which callers treat as an unknown year.
			if (tag != null)
			{
				return tag.Date.Year;
			}

			return 0;
		}
	}
}
