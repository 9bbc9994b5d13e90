/*
 * Criteria terms test a person, or a person with one of their tags, and can be nested into trees.
 * CriteriaTree.GetTerms turns the "p" children of a settings element into terms through its key
 * table. TermAndOr's constructor calls GetTerms again for its own children, so the tree is built
 * by recursion. Values reads a term's settings either through the property file or straight from
 * child elements. A term's IsNot is applied only in Evaluate, after Test has run, so subclasses
 * never see the negation.
 */
using System.Globalization;
using System.Xml;
using CalnoVia.Properties;

namespace CalnoVia.Genealogy.Criteria;

/// <summary>
/// A term of a criteria tree. A person term tested with a tag tests the person; a tag term tested
/// with a person alone is true when any of the person's tags passes.
/// </summary>
public abstract class CriteriaTerm
{
	/// <summary>
	/// The term's result is turned round (criteria.operator-not).
	/// </summary>
	public bool IsNot { get; set; }

	/// <summary>
	/// Comparing with != works as an exclusive or: when IsNot is false the result is Test as it is,
	/// and when IsNot is true it is turned round. For example, Test true with IsNot true gives
	/// false.
	/// </summary>
	public bool Evaluate(Person person) => Test(person) != IsNot;

	public bool Evaluate(Person person, Tag tag) => Test(person, tag) != IsNot;

	protected abstract bool Test(Person person);

	/// <summary>
	/// A term that does not override this ignores the tag and tests only the person, so it gives
	/// the same result for every tag of that person.
	/// </summary>
	protected virtual bool Test(Person person, Tag tag) => Test(person);

	/// <summary>
	/// The values of a term element, read through the property file so that defaults apply.
	/// </summary>
	protected internal sealed class Values
	{
		/// <summary>
		/// With no context, or a context without a file, String falls back to reading the element's
		/// children itself.
		/// </summary>
		private readonly PropertiesContext? _pc;
		private readonly XmlElement _element;

		public Values(PropertiesContext? pc, XmlElement element)
		{
			_pc = pc;
			_element = element;
		}

		public XmlElement Element => _element;

		public string String(string key)
		{
			// The fallback takes the first child element whose k attribute matches the key. It
			// prefers a v attribute to the inner text, so both <p k="x" v="3"/> and <p k="x">3</p>
			// give "3". When no child matches it gives the empty string.
			if (_pc?.File != null)
				return _pc.File.GetValueString(_element, key);
			foreach (XmlNode node in _element.ChildNodes)
			{
				if (node is XmlElement e && e.GetAttribute("k") == key)
					return e.HasAttribute("v") ? e.GetAttribute("v") : e.InnerText;
			}
			return string.Empty;
		}

		/// <summary>
		/// The text is trimmed and parsed with the invariant culture, so " 12 " gives 12. Empty or
		/// non-numeric text gives defaultValue.
		/// </summary>
		public int Int(string key, int defaultValue = 0)
			=> int.TryParse(String(key).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;

		/// <summary>
		/// Matching is case-insensitive, so "Yes" and "TRUE" count as on. "0", "no", a missing key
		/// or an empty value all give false.
		/// </summary>
		public bool Bool(string key) => String(key).Trim().ToLowerInvariant() is "1" or "true" or "yes" or "y";

		/// <summary>
		/// The keys of the &lt;item&gt; entries of a list setting.
		/// </summary>
		public List<string> Items(string key)
		{
			List<string> items = new();
			// This reads the XML directly, never through the property file. Every child with the
			// key adds its items, so two list elements with the same key are joined into one list.
			// Only children named "item" count.
			foreach (XmlNode node in _element.ChildNodes)
			{
				if (node is not XmlElement list || list.GetAttribute("k") != key)
					continue;
				foreach (XmlNode item in list.ChildNodes)
				{
					if (item is XmlElement e && e.Name == "item")
						items.Add(e.GetAttribute("k"));
				}
			}
			return items;
		}

		/// <summary>
		/// This also bypasses the property file, and it is how callers tell whether a setting is
		/// written at all. A null result means absent, which is different from a present value that
		/// is false or empty.
		/// </summary>
		public XmlElement? Child(string key)
		{
			foreach (XmlNode node in _element.ChildNodes)
			{
				if (node is XmlElement e && e.GetAttribute("k") == key)
					return e;
			}
			return null;
		}
	}

	/// <summary>
	/// Compares numbers by an operator: eq, ne, lt, le, gt, ge (or =, !=, &lt;, &lt;=, &gt;, &gt;=).
	/// </summary>
	protected static bool CompareNumber(string op, long value, long comparand) => (op ?? string.Empty).Trim().ToLowerInvariant() switch
	{
		"ne" or "!=" or "<>" or "not-equal" or "not-equals" => value != comparand,
		"lt" or "<" or "less" or "less-than" => value < comparand,
		"le" or "<=" or "less-or-equal" or "at-most" => value <= comparand,
		"gt" or ">" or "greater" or "greater-than" or "more-than" => value > comparand,
		"ge" or ">=" or "greater-or-equal" or "at-least" => value >= comparand,
		_ => value == comparand,
	};
}

/// <summary>
/// Always true.
/// </summary>
public sealed class TermTrue : CriteriaTerm
{
	protected override bool Test(Person person) => true;

	protected override bool Test(Person person, Tag tag) => true;
}

/// <summary>
/// Terms joined by "and" or "or" (criteria.operator-boolean); with no terms it is true.
/// </summary>
public class TermAndOr : CriteriaTerm
{
	/// <summary>
	/// Terms are kept in the order they were added. All and Any stop at the first term that decides
	/// the result, so later terms may not be evaluated.
	/// </summary>
	private readonly List<CriteriaTerm> _terms = new();

	public TermAndOr(bool useParenthesis)
	{
		UseParenthesis = useParenthesis;
		IsAnd = true;
	}

	public TermAndOr(PropertiesContext pc, XmlElement element, bool useParenthesis) : this(useParenthesis)
	{
		Values values = new(pc, element);
		// Only "or", trimmed and in any case, gives an or-group; an empty or any other value
		// leaves the group as "and".
		IsAnd = !values.String("criteria.operator-boolean").Trim().Equals("or", StringComparison.OrdinalIgnoreCase);
		// GetTerms builds this group's children, and a child that is itself a group repeats this
		// step one level down.
		_terms.AddRange(CriteriaTree.GetTerms(pc, element));
	}

	/// <summary>
	/// The terms are a group of their own when written out.
	/// </summary>
	public bool UseParenthesis { get; }

	public bool IsAnd { get; set; }

	public IReadOnlyList<CriteriaTerm> Terms => _terms;

	public void Add(CriteriaTerm term) => _terms.Add(term);

	protected override bool Test(Person person)
	{
		// An empty group is true for "and" and "or" alike. Evaluate still applies IsNot
		// afterwards, so an empty TermNot evaluates to false.
		if (_terms.Count == 0)
			return true;
		return IsAnd ? _terms.All(t => t.Evaluate(person)) : _terms.Any(t => t.Evaluate(person));
	}

	protected override bool Test(Person person, Tag tag)
	{
		if (_terms.Count == 0)
			return true;
		return IsAnd ? _terms.All(t => t.Evaluate(person, tag)) : _terms.Any(t => t.Evaluate(person, tag));
	}
}

/// <summary>
/// The opposite of its terms taken together.
/// </summary>
public sealed class TermNot : TermAndOr
{
	public TermNot(PropertiesContext pc, XmlElement element) : base(pc, element, true)
	{
		// These run after the base constructor has read criteria.operator-boolean, so a "not"
		// group always means not(A and B and ...) even if it says "or".
		IsAnd = true;
		IsNot = true;
	}
}

/// <summary>
/// Builds term trees from the criteria settings (criteria-tree, criteria-tree-events, ...).
/// </summary>
public static class CriteriaTree
{
	/// <summary>
	/// Keys are the k attributes of the settings elements. Several keys share a class and kind; for
	/// example, ancestor-of and ancestor-generations both make an ancestors term.
	/// </summary>
	private static readonly Dictionary<string, Func<PropertiesContext, XmlElement, CriteriaTerm>> factories = new()
	{
		["criteria-and-or"] = (pc, e) => new TermAndOr(pc, e, true),
		["criteria-item"] = (pc, e) => new TermAndOr(pc, e, true),
		["criteria-not"] = (pc, e) => new TermNot(pc, e),
		["criteria-list"] = (pc, e) => new TermPersonList(pc, e),
		["criteria-ancestor-of"] = (pc, e) => new TermRelatives(pc, e, TermRelatives.Kind.Ancestors),
		["criteria-ancestor-generations"] = (pc, e) => new TermRelatives(pc, e, TermRelatives.Kind.Ancestors),
		["criteria-descendant-of"] = (pc, e) => new TermRelatives(pc, e, TermRelatives.Kind.Descendants),
		["criteria-descendant-generations"] = (pc, e) => new TermRelatives(pc, e, TermRelatives.Kind.Descendants),
		["criteria-cousin-within-generations"] = (pc, e) => new TermRelatives(pc, e, TermRelatives.Kind.Cousins),
		["criteria-dna-desc"] = (pc, e) => new TermRelatives(pc, e, TermRelatives.Kind.DnaLine),
		["criteria-person-age"] = (pc, e) => new TermPersonAge(pc, e),
		["criteria-person-attribute"] = (pc, e) => new TermPersonAttribute(pc, e),
		["criteria-person-dead"] = (pc, e) => new TermPerson(pc, e, p => !p.Living),
		["criteria-person-living"] = (pc, e) => new TermPerson(pc, e, p => p.Living),
		["criteria-person-gender"] = (pc, e) => new TermPersonGender(pc, e),
		["criteria-person-id"] = (pc, e) => new TermPersonId(pc, e),
		["criteria-person-included"] = (pc, e) => new TermPersonIncluded(pc, e),
		["criteria-person-last-edited"] = (pc, e) => new TermPersonLastEdited(pc, e),
		["criteria-primary-birth"] = (pc, e) => new TermPerson(pc, e, p => p.Birth != null),
		["criteria-primary-death"] = (pc, e) => new TermPerson(pc, e, p => p.Death != null),
		["criteria-primary-image"] = (pc, e) => new TermPrimaryImage(pc, e),
		["criteria-event-count"] = (pc, e) => new TermCount(pc, e, TermCount.Kind.Events),
		["criteria-name-count"] = (pc, e) => new TermCount(pc, e, TermCount.Kind.Names),
		["criteria-citation-count"] = (pc, e) => new TermCount(pc, e, TermCount.Kind.Citations),
		["criteria-event-group"] = (pc, e) => new TermTagGroup(pc, e, "criteria-event-group"),
		["criteria-tag-group"] = (pc, e) => new TermTagGroup(pc, e, "criteria-tag-group"),
		["criteria-event-principal"] = (pc, e) => new TermEventPrincipal(pc, e),
		["criteria-event-role"] = (pc, e) => new TermEventRole(pc, e),
		["criteria-event-tag-type"] = (pc, e) => new TermTagType(pc, e, "item.tag-filter-event-list"),
		["criteria-name-tag-type"] = (pc, e) => new TermTagType(pc, e, "item.tag-filter-name-list"),
		["criteria-tag-primary"] = (pc, e) => new TermTagPrimary(pc, e),
		["criteria-source-number"] = (pc, e) => new TermSourceNumber(pc, e),
		["criteria-citation-part"] = (pc, e) => new TermCitationPart(pc, e),
		["criteria-tag-date"] = (pc, e) => new TermTagDate(pc, e),
		["criteria-tag-date-restriction"] = (pc, e) => new TermTagDateRestriction(pc, e),
		["criteria-tag-age"] = (pc, e) => new TermTagAge(pc, e),
		["criteria-tag-name-part"] = (pc, e) => new TermTagText(pc, e, "criteria-tag-name-part", TermTagText.Kind.NamePart),
		["criteria-tag-note"] = (pc, e) => new TermTagText(pc, e, "criteria-tag-note", TermTagText.Kind.Note),
		["criteria-tag-place"] = (pc, e) => new TermTagText(pc, e, "criteria-tag-place", TermTagText.Kind.Place),
		["criteria-tag-place-part"] = (pc, e) => new TermTagText(pc, e, "criteria-tag-place-part", TermTagText.Kind.PlacePart),
		["criteria-tag-place-part-by-number"] = (pc, e) => new TermTagText(pc, e, "criteria-tag-place-part-by-number", TermTagText.Kind.PlacePartByNumber),
		["criteria-tag-text"] = (pc, e) => new TermTagText(pc, e, "criteria-tag-text", TermTagText.Kind.Text),
		["criteria-tag-participant-index"] = (pc, e) => new TermParticipantIndex(pc, e),
		["criteria-tag-participants"] = (pc, e) => new TermParticipants(pc, e),
		["criteria-tree-events"] = (pc, e) => new TermTree(pc, e, TermTree.Kind.Events),
		["criteria-tree-names"] = (pc, e) => new TermTree(pc, e, TermTree.Kind.Names),
		["criteria-tree-citations"] = (pc, e) => new TermTree(pc, e, TermTree.Kind.Citations),
	};

	/// <summary>
	/// The terms of a criteria tree element joined by "and"; true when there is no element or no term.
	/// </summary>
	public static CriteriaTerm GetFilter(PropertiesContext pc, XmlElement? criteriaTree)
	{
		// With no tree element, every person and tag passes.
		if (criteriaTree == null)
			return new TermTrue();
		// The root group is not written as a group of its own. IsAnd is forced to true after
		// construction, which overrides an "or" written on the tree element itself.
		return new TermAndOr(pc, criteriaTree, false) { IsAnd = true };
	}

	/// <summary>
	/// The terms among the element's children; settings that are not terms, and terms switched off
	/// in the window (item.enabled 0), are skipped.
	/// </summary>
	public static List<CriteriaTerm> GetTerms(PropertiesContext pc, XmlElement element)
	{
		List<CriteriaTerm> terms = new();
		foreach (XmlNode node in element.ChildNodes)
		{
			// Only elements named "p" can be terms; text, comments and other elements are passed
			// over.
			if (node is not XmlElement child || child.Name != "p")
				continue;
			string key = child.GetAttribute("k");
			// A key missing from the table is skipped without any error, so settings that are not
			// terms can sit beside the terms.
			if (!factories.TryGetValue(key, out Func<PropertiesContext, XmlElement, CriteriaTerm>? factory))
				continue;
			CriteriaTerm.Values values = new(pc, child);
			// When item.enabled is absent the term is kept. When it is present but not "1",
			// "true", "yes" or "y", the term is left out.
			if (values.Child("item.enabled") != null && !values.Bool("item.enabled"))
				continue;
			CriteriaTerm term = factory(pc, child);
			// This flips IsNot instead of setting it. On a TermNot, which already has IsNot true,
			// a criteria.operator-not setting cancels it and leaves a plain "and" group.
			if (values.Bool("criteria.operator-not") || values.String("criteria.operator-not").Equals("not", StringComparison.OrdinalIgnoreCase))
				term.IsNot = !term.IsNot;
			terms.Add(term);
		}
		return terms;
	}
}
