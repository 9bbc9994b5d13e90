/*
 * Builds JavaScript data files that assign object literals of people to variables. One use is a
 * site-wide search index, the other is per-page family explorer data. Each person entry is
 * assembled in a StringBuilder from identity, gender, names, parents and relatives. Every relative
 * written by ID goes through AddReferenceIfNecessary, which records a Reference when that
 * relative's full entry will not otherwise be present. After the people, the collected references
 * are appended as extra keys in the same object, followed by the shared name strings table. The
 * mode given at construction decides whether the filter list or the relative-tracking list exists,
 * and explorer references depend on PageNumber matching the page being written.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Text;

namespace GedSite;

internal sealed class SiteSearch
{
	/// <summary>
	/// Keys used inside each person object: s partners, r referencing IDs, f father, m mother, pc
	/// partner-and-children groups, sib siblings.
	/// </summary>
	private const char kPartnerVariable = 's';
	private const char kReferenceVariable = 'r';
	private const char kComma = ',';
	private const string kFatherVariable = "f";
	private const string kMotherVariable = "m";
	private const string kPartnerChildrenVariable = "pc";
	private const string kSiblingVariable = "sib";

	/// <summary>
	/// Buffer threshold in characters, 100 * 1024 = 102,400; once an entry pushes the builder past
	/// it, the text is written out and the builder cleared, so the builder never holds the whole
	/// file.
	/// </summary>
	private const int kWriteLimit = 100 * 1024;

	private readonly OutputContext _outputContext;
	private readonly PropertiesContext _pc;
	/// <summary>
	/// Keyed by person ID, one Reference per related person; filled while entries are built and
	/// emitted by AppendReferences.
	/// </summary>
	private readonly Dictionary<int, Reference> _references;
	private readonly JsonStringCollection _nameStrings;
	private readonly JsonBuilder _jsonBuilder;
	private readonly SiteSearchMode _mode;
	/// <summary>
	/// Created only in FamilyExplorer mode; filled by AddReferenceIfNecessary and read by
	/// HasRelatives.
	/// </summary>
	private readonly List<int> _hasRelatives; // set of IDs that have relatives on other pages
	private readonly Siblings _siblings;

	/// <summary>
	/// Created only in FamilySearch mode; AppendNames evaluates it when asked for non-primary
	/// names.
	/// </summary>
	private List<ITagSetPredicate>? filters;

	public SiteSearch(OutputContext outputContext, SiteSearchMode mode)
	{
		this._outputContext = outputContext;
		this._pc = outputContext.PropertiesContext;
		this._mode = mode;
		this._siblings = new Siblings(outputContext);

		this._nameStrings = new JsonStringCollection();
		this._jsonBuilder = new JsonBuilder()
		{
			NameStrings = this._nameStrings,
			MissingSurname = this._pc.GetStringsValue("strings-names.missing-surname"),
			MissingGiven = this._pc.GetStringsValue("strings-names.missing-given")
		};

		this._references = new Dictionary<int, Reference>();

		this.PageNumber = 0;
		if (mode == SiteSearchMode.FamilySearch)
		{
			this.AddTagFilters();
		}
		else
		{
			this._hasRelatives = new List<int>();
		}
	}

	public int PageNumber { get; set; }

	private void AddTagFilters()
	{
		this.filters = new List<ITagSetPredicate>();
		this.filters.AddFilter(new TagSetPredicatePrimaryName());
		this.filters.AddFilter(new TagSetPredicateTagType(this._pc));
	}

	public void CreateSearchIndex(string dataFilePath)
	{
		using StreamWriter writer = new StreamWriter(dataFilePath);
		// The strings table is written after the people because the JsonBuilder uses this same
		// collection as its NameStrings while people are appended.
		this.WriteIndexPeople(writer, "ss_search_data.people=");
		writer.WriteLine();
		this._nameStrings.WriteStrings(writer, "ss_search_data.strings=");
	}

	private void WriteIndexPeople(StreamWriter writer, string variablePrefix)
	{
		StringBuilder sb = new();
		writer.Write(variablePrefix);
		writer.Write("{");
		int count = 0;

		// Only people whose Included is PersonIncluded.None get a full entry; any other person
		// appears only as a reference when a written person points at them.
		foreach (Person person in Database.People)
		{
			if (person.Included == PersonIncluded.None)
			{
				// count is pre-incremented, so the first entry gets 1 and no leading comma.
				this.AppendIndexPerson(sb, person, ++count);
				if (sb.Length > kWriteLimit)
				{
					writer.Write(sb);
					sb.Clear();
				}
			}
		}
		// References go in before the closing brace, so they become more keys of the same object;
		// each one starts with its own comma.
		AppendReferences(sb);

		sb.Append("};");
		writer.WriteLine(sb);
	}

	private void AppendIndexPerson(StringBuilder sb, Person person, int count)
	{
		if (count > 1)
		{
			sb.Append(kComma);
		}
		sb.JsonAppendQuoted(person.ID);
		sb.Append(":{");
		this._jsonBuilder.AppendIdentity(sb, person, this._outputContext.PersonPageGroups.GetLocation(person.ID));
		sb.Append(kComma);
		this._jsonBuilder.AppendGender(sb, person);
		// true asks for the extra filtered names, which only the search index requests.
		this.AppendNames(sb, person, true);
		this.AppendParents(sb, person);
		this.AppendPartners(sb, person);
		sb.Append('}');
	}

	public void CreateFamilyExplorerData(TextWriter writer, IGrouping<int, Person> people, string options)
	{
		StringBuilder sb = new();
		writer.WriteLine("var famexp_data = new SSSearchData();");
		writer.WriteLine(options);
		writer.Write("famexp_data.people={");
		int count = 0;

		foreach (Person person in people)
		{
			// The first person's page becomes PageNumber; AddReferenceIfNecessary then references
			// fully included relatives whose page differs from it.
			if (count == 0)
			{
				PersonGroupAndPage location = this._outputContext.PersonPageGroups.GetLocation(person.ID);
				this.PageNumber = location.Page;
			}
			this.AppendFamilyExplorerPerson(sb, person, ++count);
			if (sb.Length > kWriteLimit)
			{
				writer.Write(sb);
				sb.Clear();
			}
		}
		AppendReferences(sb);

		sb.Append("};");
		writer.WriteLine(sb);
		this._nameStrings.WriteStrings(writer, "famexp_data.strings=");
	}

	private void AppendFamilyExplorerPerson(StringBuilder sb, Person person, int count)
	{
		if (count > 1)
		{
			sb.Append(kComma);
		}

		sb.JsonAppendQuoted(person.ID);
		sb.Append(":{");
		this._jsonBuilder.AppendIdentity(sb, person, this._outputContext.PersonPageGroups.GetLocation(person.ID));
		sb.Append(kComma);
		this._jsonBuilder.AppendGender(sb, person);
		this.AppendNames(sb, person, false);
		this.AppendParents(sb, person);

		// Only records references for up to four generations of ancestors and writes no field
		// here; they show up later through AppendReferences.
		this.GetAncestors(person, 4);
		
		this.AppendSiblings(sb, person);
		this.AppendPartnersAndChildren(sb, person);

		sb.Append('}');
	}

	private void AppendPartners(StringBuilder sb, Person subject)
	{
		StringBuilder sbList = new();
		foreach (Family family in subject.GetFamiliesWhereParent())
		{
			foreach (Participant participant in family.Participants)
			{
				// A partner is any other parent in a family where the subject is a parent and the
				// FamilyPartner filter allows; a partner shared by two families is listed twice.
				if (participant.Person != subject
						&& participant.IsParent
						&& this._outputContext.PersonFilter.ShowPersonByArea(participant.Person, PersonFilterArea.FamilyPartner))
				{
					this.AppendPartner(sbList, participant.Person, subject);
				}
			}
		}
		// The s field is left out entirely when no partner passed the filter.
		if (sbList.Length > 0)
		{
			sb.Append(kComma);
			sb.Append(kPartnerVariable).Append(":[");
			sb.Append(sbList);
			sb.Append(']');
		}
	}

	private void AppendPartner(StringBuilder sb, Person partner, Person subject)
	{
		if (sb.Length > 0)
		{
			sb.Append(kComma);
		}
		sb.JsonAppend(partner.ID);
		this.AddReferenceIfNecessary(partner, subject);
	}

	private void AppendPartnersAndChildren(StringBuilder sb, Person subject)
	{
		StringBuilder sb2 = new();
		foreach (Family family in subject.GetFamiliesWhereParent())
		{
			// Only families where the subject is a primary participant produce a group.
			if (family.Participants.Get(subject).IsPrimary)
			{
				Person? partner = null;
				List<Person> children = new();
				foreach (Participant participant in family.Participants)
				{
					if (participant.Person != subject && participant.IsParent)
					{
						if (this._outputContext.PersonFilter.ShowPersonByArea(participant.Person, PersonFilterArea.FamilyPartner))
						{
							// If several other parents are shown, the last one takes the partner
							// slot.
							partner = participant.Person;
						}
					}
					else if (participant.IsChild
							&& this._outputContext.PersonFilter.ShowPersonByArea(participant.Person, PersonFilterArea.FamilyChild))
					{
						children.Add(participant.Person);
					}
				}
				if (partner != null || children.Count > 0)
				{
					if (sb2.Length > 0)
					{
						sb2.Append(kComma);
					}
					// Each group is an array whose first element is the partner ID, or 0 when none
					// is shown, followed by the child IDs, e.g. partner 12 with children 20 and 21
					// gives [12,20,21], and the same children without a partner give [0,20,21].
					sb2.Append('[');
					if (partner != null)
					{
						sb2.JsonAppend(partner.ID);
						this.AddReferenceIfNecessary(partner, subject);
					}
					else
					{
						sb2.JsonAppend(0);
					}
					foreach (Person child in children)
					{
						sb2.JsonAppend(kComma, child.ID);
						this.AddReferenceIfNecessary(child, subject);
					}
					sb2.Append(']');
				}
			}
		}
		if (sb2.Length > 0)
		{
			sb.Append(kComma);
			sb.Append(kPartnerChildrenVariable).Append(":[");
			sb.Append(sb2);
			sb.Append(']');
		}
	}

	private void AppendSiblings(StringBuilder sb, Person subject)
	{
		List<Person> siblings = this._siblings.GetSiblings(subject);
		if (siblings.Count > 0)
		{
			// Sorted with Person.CompareByBirth so the sib array is in birth order.
			siblings.Sort(Person.CompareByBirth);

			sb.Append(kComma);
			sb.Append(kSiblingVariable).Append(":[");
			int count = 0;
			foreach (Person person in siblings)
			{
				if (count++ > 0)
				{
					sb.Append(kComma);
				}
				sb.JsonAppend(person.ID);
				this.AddReferenceIfNecessary(person, subject);
			}
			sb.Append(']');
		}
	}

	private void AppendReferences(StringBuilder sb)
	{
		foreach (Reference reference in this._references.Values)
		{
			this.AppendReference(sb, reference);
		}
	}

	private void AppendReference(StringBuilder sb, Reference reference)
	{
		sb.Append(kComma);
		sb.JsonAppendQuoted(reference.Person.ID);
		sb.Append(":{");
		this._jsonBuilder.AppendIdentity(sb, reference.Person, this._outputContext.PersonPageGroups.GetLocation(reference.Person.ID));
		sb.Append(kComma);
		this._jsonBuilder.AppendGender(sb, reference.Person);
		this.AppendNames(sb, reference.Person, false);
		// AddAncestor sets IncludeParents for nearer ancestors, so their parents' IDs are written
		// too and the chain can be followed.
		if (reference.IncludeParents)
		{
			this.AppendParents(sb, reference.Person);
		}
		// Only the search index carries the r list of people who referenced this one.
		if (this._mode == SiteSearchMode.FamilySearch)
		{
			AppendReferencedBy(sb, reference.ReferencedBy);
		}
		sb.Append('}');
	}

	private static void AppendReferencedBy(StringBuilder sb, List<int> referencedBy)
	{
		sb.Append(kComma);
		sb.Append(kReferenceVariable).Append(":[");
		int count = 0;
		foreach (int referee in referencedBy)
		{
			if (count++ > 0)
			{
				sb.Append(kComma);
			}
			sb.JsonAppend(referee);
		}
		sb.Append(']');
	}

	public bool HasRelatives(int ID)
	{
		// _hasRelatives is created only in FamilyExplorer mode.
		return this._hasRelatives.Contains(ID);
	}

	// Adjunct fields included in every person record.
	private void AppendParents(StringBuilder sb, Person subject)
	{
		this.AppendParent(sb, subject.Father, kFatherVariable, subject);
		this.AppendParent(sb, subject.Mother, kMotherVariable, subject);
	}

	// Contributing method . . . This writes the ID of specified parent only if the MainParents filter allows it
	private void AppendParent(StringBuilder sb, Person? parent, string fieldName, Person subject)
	{
		// Writes nothing when the parent is missing or filtered out, so f or m may be absent from
		// an entry.
		if (parent != null && this._outputContext.PersonFilter.ShowPersonByArea(parent, PersonFilterArea.ParentsAndSibling))
		{
			sb.Append(kComma);
			sb.Append(fieldName).Append(':');
			sb.JsonAppend(parent.ID);
			this.AddReferenceIfNecessary(parent, subject);
		}
	}

	// Adds references for the ancestors of the person, up to the given number of generations
	private void GetAncestors(Person person, int generations)
	{
		// Traced from 4: parents get 3 and IncludeParents, grandparents 2 and IncludeParents,
		// great-grandparents 1 without it, and great-great-grandparents 0, where recursion stops.
		generations -= 1;
		// Recursion follows any ancestor that passes the filter, even when no reference was needed
		// because it is on the same page.
		if (AddAncestor(person.Father, person, generations) && generations > 0)
			GetAncestors(person.Father!, generations);
		if (AddAncestor(person.Mother, person, generations) && generations > 0)
			GetAncestors(person.Mother!, generations);
	}

	private bool AddAncestor(Person? person, Person child, int generations)
	{
		if (person != null && this._outputContext.PersonFilter.ShowPersonByArea(person, PersonFilterArea.ParentsAndSibling))
		{
			Reference? reference = this.AddReferenceIfNecessary(person, child);
			if (reference != null && generations > 1)
			{
				reference.IncludeParents = true;
			}
			return true;
		}
		return false;
	}

	private Reference? AddReferenceIfNecessary(Person person, Person subject)
	{
		Reference? reference = null;
		// People not fully included are referenced in every mode, since they get no entry of their
		// own.
		if (person.Included != PersonIncluded.None)
		{
			reference = AddReference(person.ID, person, subject);
		}
		else if (this._mode == SiteSearchMode.FamilyExplorer)
		{
			var pageLocation = this._outputContext.PersonPageGroups.GetLocation(person.ID);
			// In explorer mode a fully included relative is referenced only when its page differs
			// from PageNumber.
			if (pageLocation.Page != this.PageNumber)
			{
				reference = AddReference(person.ID, person, subject);
			}
		}
		// In explorer mode, marks the subject as having relatives whenever a reference is
		// made.
		if (reference != null && this._mode == SiteSearchMode.FamilyExplorer && !this._hasRelatives.Contains(subject.ID))
		{
			this._hasRelatives.Add(subject.ID);
		}
		return reference;
	}

	private Reference AddReference(int id, Person person, Person subject)
	{
		Reference? reference;
		// A repeat reference to the same person only adds the new subject to ReferencedBy, so each
		// person is emitted once.
		if (!this._references.TryGetValue(id, out reference))
		{
			reference = new Reference(person, subject);
			this._references.Add(id, reference);
		}
		else
		{
			reference.AddReference(subject);
		}
		return reference;
	}

	private void AppendNames(StringBuilder sbPerson, Person person, bool includeNonPrimary)
	{
		List<TagName>? includedNames = null;
		// Extra names are gathered only for fully included, unlimited people; a single TagSetTag
		// is reused by swapping its Tag.
		if (includeNonPrimary && person.Included == PersonIncluded.None && person.Limited == PersonLimited.None)
		{
			TagSetTag tagSetTag = new TagSetTag(null);
			foreach (Tag tag in person.Tags)
			{
				if (tag is TagName name && !name.Excluded)
				{
					tagSetTag.Tag = name;
					Participant participant = name.Participants.Get(person);
					// A name is kept when the filters evaluate true for this person's
					// participation in it; includedNames stays null when none qualify.
					if (this.filters!.Evaluate(participant, tagSetTag))
					{
						if (includedNames == null)
						{
							includedNames = new();
						}
						includedNames.Add(name);
					}
				}
			}
		}
		sbPerson.Append(kComma);
		this._jsonBuilder.AppendNames(sbPerson, person, includedNames);
	}

	/// <summary>
	/// A person written by ID elsewhere whose summary must be appended, together with the distinct
	/// IDs of every subject that pointed to it.
	/// </summary>
	private sealed class Reference
	{
		public Reference(Person person, Person referredBy)
		{
			Person = person;
			ReferencedBy = new List<int> { referredBy.ID };
		}

		public Person Person { get; private set; }
		public List<int> ReferencedBy { get; private set; }
		public bool IncludeParents { get; set; }

		public void AddReference(Person referredBy)
		{
			if (!this.ReferencedBy.Contains(referredBy.ID))
			{
				this.ReferencedBy.Add(referredBy.ID);
			}
		}
	}
}
