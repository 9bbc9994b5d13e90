/*
 * Maps the "k" attribute of a person-entry settings element to a PersonEntry subclass, creates a
 * new instance and initializes it. A single lazily created factory holds a case-insensitive table
 * of parameterless constructors, filled once in the private constructor. NewPersonEntry looks up
 * the key, calls the constructor, then calls Initialize with the caller's context, element and id.
 * Unknown keys throw instead of returning null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CalnoVia.Xml;

namespace GedSite
{
  internal class PersonEntryFactory
  {
    /// <summary>
    /// Created on the first GetFactory call. Access is guarded by padlock, so concurrent first
    /// calls build only one instance.
    /// </summary>
    private static PersonEntryFactory instance = null;
    private static readonly object padlock = new object();
    /// <summary>
    /// Keys are compared ignoring case, so "PE-ITEM-TEXT" finds the "pe-item-text" entry.
    /// </summary>
    private readonly Dictionary<string, Func<PersonEntry>> _constructors;

    public static PersonEntryFactory GetFactory()
    {
      // The lock is taken on every call, not only the first, so later callers also serialize
      // briefly.
      lock (padlock)
      {
        if (instance == null)
        {
          instance = new PersonEntryFactory();
        }
        return instance;
      }
    }

    private PersonEntryFactory()
    {
      _constructors = new Dictionary<string, Func<PersonEntry>>(StringComparer.OrdinalIgnoreCase);
      InitializeFactory(_constructors);
    }

    public PersonEntry NewPersonEntry(OutputContext outputContext, XmlElement valueElement, int id)
    {
      // This is the lookup key for the constructor table. If it matches no entry, the method
      // throws below.
      string key = valueElement.GetAttributeValue("k", "");
      if (_constructors.TryGetValue(key, out var constructor))
      {
        // Each call returns a new object, so entries built from different settings elements never
        // share fields.
        PersonEntry itemEntry = constructor();
        // Initialize runs before the entry is returned, so callers only ever receive a configured
        // entry.
        itemEntry.Initialize(outputContext, valueElement, id);
        return itemEntry;
      }
      // The message includes the unmatched key so a bad settings value can be traced.
      throw new ArgumentException($"No class for PersonEntry key '{key}'");
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, compared ignoring case, so each key can be
    /// registered only once.
    /// </summary>
    private static void InitializeFactory(Dictionary<string, Func<PersonEntry>> constructors)
    {
      constructors.Add("pe-item-ancestor-lineage", NewPersonEntry<PersonEntryAncestorLineage>);
      constructors.Add("pe-item-attribute", NewPersonEntry<PersonEntryAttribute>);
      constructors.Add("pe-item-citation-list", NewPersonEntry<PersonEntryCitationList>);
      constructors.Add("pe-item-clear", NewPersonEntry<PersonEntryClear>);
      // The breadcrumb key is served by the descendant-lineage class.
      constructors.Add("pe-item-breadcrumb", NewPersonEntry<PersonEntryDescendantLineage>);
      constructors.Add("pe-item-dyn-ped", NewPersonEntry<PersonEntryDynamicPedigree>);
      constructors.Add("pe-item-ethnicity", NewPersonEntry<PersonEntryEthnicity>);
      constructors.Add("pe-item-family-explorer", NewPersonEntry<PersonEntryFamilyExplorer>);
      constructors.Add("pe-item-family-sections", NewPersonEntry<PersonEntryFamilySections>);
      constructors.Add("pe-item-person-references", NewPersonEntry<PersonEntryPersonReferences>);
      constructors.Add("pe-item-last-edited", NewPersonEntry<PersonEntryLastEdited>);
      constructors.Add("pe-item-links", NewPersonEntry<PersonEntryLinks>);
      constructors.Add("pe-item-new-container", NewPersonEntry<PersonEntryNewContainer>);
      constructors.Add("pe-item-parent-section", NewPersonEntry<PersonEntryParentSection>);
      constructors.Add("pe-item-person-exhibits", NewPersonEntry<PersonEntryPersonExhibits>);
      constructors.Add("pe-item-subject-name", NewPersonEntry<PersonEntrySubjectName>);
      constructors.Add("pe-item-relationships", NewPersonEntry<PersonEntryRelationships>);
      constructors.Add("pe-item-summary", NewPersonEntry<PersonEntrySummary>);
      constructors.Add("pe-item-text", NewPersonEntry<PersonEntryText>);
      constructors.Add("pe-item-tag-set-body", NewPersonEntry<PersonEntryTagSetBody>);
      constructors.Add("pe-item-tag-set-list", NewPersonEntry<PersonEntryTagSetList>);
      constructors.Add("pe-item-tag-set-narrative", NewPersonEntry<PersonEntryTagSetNarrative>);
      constructors.Add("pe-item-tag-set-no-output", NewPersonEntry<PersonEntryTagSetNoOutput>);
      constructors.Add("pe-item-tag-set-table", NewPersonEntry<PersonEntryTagSetTable>);
      constructors.Add("pe-item-tag-set-blocks", NewPersonEntry<PersonEntryTagSetBlocks>);
      constructors.Add("pe-item-tag-set-cards", NewPersonEntry<PersonEntryTagSetCards>);
    }

    /// <summary>
    /// Lets each table entry be a method group converted to Func&lt;PersonEntry&gt;. The new()
    /// constraint requires every registered type to have a public parameterless constructor.
    /// </summary>
    private static PersonEntry NewPersonEntry<T>() where T : PersonEntry, new()
    {
      return new T();
    }
  }
}
