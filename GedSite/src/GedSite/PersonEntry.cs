/*
 * Base for the configurable items that add lines of data to a person's entry. Initialize reads the
 * item's key, its property group, an optional criteria filter and the sentence punctuation, and
 * subclasses override it, calling it first, to read their own settings. Each subclass implements
 * AddFormatData to append records to a subject. The protected helpers cover citation endings,
 * singular and plural labels, filters, CSS class keys and the new-container flag.
 */
using System.Xml;

using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite
{
    internal abstract class PersonEntry
    {
        protected OutputContext _oc;
        protected PropertiesContext _pc;
        protected EndOfSentenceForCitations citationEndOfSentence;
        protected EndOfSentenceForExhibits exhibitEndOfSentence;

        public string Key { get; protected set; }
        public PropertyDefinitionGroup Group { get; protected set; }
        public CriteriaTerm PersonFilter { get; protected set; }
        public int ID { get; protected set; }

        /// <summary>
        /// Must run before AddFormatData, since it sets the contexts every subclass reads. Key
        /// comes from the "k" attribute, or empty when that is absent. Group is null when the
        /// definition for that key is not a PropertyDefinitionGroup.
        /// </summary>
        public virtual void Initialize(OutputContext outputContext, XmlElement valueElement, int id)
        {
            ID = id;
            _oc = outputContext;
            _pc = outputContext.PropertiesContext;
            Key = valueElement.GetAttributeValue("k", string.Empty);

            Group = outputContext.PropertiesContext.Definitions[Key] as PropertyDefinitionGroup;
            PersonFilter = GetPersonFilter(valueElement);

            // The clause and sentence punctuation are shared by both end-of-sentence helpers, so
            // citations and exhibits close sentences the same way.
            string cp = _pc.GetStringsValue("strings-sentences.clause-punctuation");
            string ep = _pc.GetStringsValue("strings-sentences.sentence-punctuation");
            citationEndOfSentence = new EndOfSentenceForCitations(cp, ep);
            exhibitEndOfSentence = new EndOfSentenceForExhibits(cp, ep);
        }

        public abstract void AddFormatData(PersonEntrySubject subject);

        public virtual void AddStyles(XmlElement valueElement, int id, System.Text.StringBuilder sb)
        {
            // Do nothing
        }

        /// <summary>
        /// Citation references are gathered into a pooled builder and then passed as ending text to
        /// sb. The builder goes back to the pool in finally, even if formatting throws.
        /// </summary>
        protected void AddCitationReferences(Person subject, Tag tag, System.Text.StringBuilder sb)
        {
            System.Text.StringBuilder references = StringBuilderPool.Get();

            try
            {
                PersonEntryCitation.Add(_oc, subject, tag, references);
                citationEndOfSentence.AddEndingText(sb, references.ToString());
            }
            finally
            {
                StringBuilderPool.Return(references);
            }
        }

        /// <summary>
        /// The title holds singular and plural forms separated by "||". "Child||Children" gives
        /// "Child" and "Children", and when the plural part is empty the singular is used for both.
        /// </summary>
        protected void InitializeLabels(XmlElement valueElement, out string labelSingular, out string labelPlural)
        {
            _pc.File.GetValueString(valueElement, "item.title").SplitOnceAt(out labelSingular, out labelPlural, "||");
            if (string.IsNullOrEmpty(labelPlural))
            {
                labelPlural = labelSingular;
            }
        }

        /// <summary>
        /// Returns null when the item has no "criteria-tree" child, which callers such as
        /// PersonEntryAttribute treat as no filtering. Otherwise the root term is built with IsAnd
        /// set, so it combines its terms with AND.
        /// </summary>
        protected CriteriaTerm GetPersonFilter(XmlElement valueElement)
        {
            XmlElement element = valueElement.SelectSingleElement(@"p[@k='criteria-tree']");
            CriteriaTerm term = element == null ? null : new TermAndOr(_pc, element, true) { IsAnd = true };

            return term;
        }

        /// <summary>
        /// Example: id 3 gives "pe-item-3".
        /// </summary>
        protected static string GetCssClassKey(int id)
        {
            return "pe-item-" + id.ToString();
        }

        /// <summary>
        /// Defaults to false when the item does not set "item.pe-new-container".
        /// </summary>
        protected static bool GetOpenNewContainer(PropertiesContext propertiesContext, XmlElement valueElement)
        {
            return propertiesContext.File.GetValueBoolean(valueElement, "item.pe-new-container", false);
        }
    }

}
