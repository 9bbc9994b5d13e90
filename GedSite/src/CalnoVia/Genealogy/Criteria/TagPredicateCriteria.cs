using System.Xml;
using CalnoVia.Properties;

namespace CalnoVia.Genealogy.Criteria;

/// <summary>
/// Picks the tags of a tag set, card or index by its criteria: events when criteria.accept-events
/// is on and the events tree passes, names when criteria.accept-names is on and the names tree passes.
/// </summary>
public sealed class TagPredicateCriteria : ITagPredicate, ITagSetPredicate
{
	private readonly bool _acceptEvents;
	private readonly bool _acceptNames;
	private readonly CriteriaTerm _events;
	private readonly CriteriaTerm _names;

	public TagPredicateCriteria(PropertiesContext pc, XmlElement element)
	{
		CriteriaTerm.Values values = new(pc, element);
		// A set written before the accept flags existed has only its trees: a tree means its tags are
		// wanted, and no tree at all means every tag is.
		XmlElement? eventsTree = values.Child("criteria-tree-events");
		XmlElement? namesTree = values.Child("criteria-tree-names");
		_acceptEvents = values.Child("criteria.accept-events") != null ? values.Bool("criteria.accept-events") : eventsTree != null || namesTree == null;
		_acceptNames = values.Child("criteria.accept-names") != null ? values.Bool("criteria.accept-names") : namesTree != null || eventsTree == null;
		_events = CriteriaTree.GetFilter(pc, eventsTree);
		_names = CriteriaTree.GetFilter(pc, namesTree);
	}

	public bool Filter(Participant subject, Tag tag)
	{
		if (tag == null || subject == null)
			return false;
		if (tag is TagName)
			return _acceptNames && _names.Evaluate(subject.Person, tag);
		return _acceptEvents && _events.Evaluate(subject.Person, tag);
	}

	public bool Filter(Participant participant, TagSetTag tag) => Filter(participant, tag.Tag);
}

/// <summary>
/// An accent of a chart: people meeting its criteria are drawn with the class "gs-ac" + Number.
/// </summary>
public sealed class AccentItem
{
	public AccentItem(string title, int number, CriteriaTerm criteria)
	{
		Title = title;
		Number = number;
		Criteria = criteria;
	}

	public string Title { get; }

	public int Number { get; }

	public CriteriaTerm Criteria { get; }

	/// <summary>
	/// How many people drawn got the accent.
	/// </summary>
	public int Count { get; set; }
}

/// <summary>
/// The accents of a chart (accent-items-list, each accent-item with item.title, accent-item.number
/// and a criteria-tree).
/// </summary>
public sealed class AccentItems
{
	public AccentItems(PropertiesContext pc, XmlElement element)
	{
		CriteriaTerm.Values values = new(pc, element);
		XmlElement? list = values.Child("accent-items-list");
		if (list == null)
			return;
		foreach (XmlNode node in list.ChildNodes)
		{
			if (node is not XmlElement item || item.GetAttribute("k") != "accent-item")
				continue;
			CriteriaTerm.Values itemValues = new(pc, item);
			XmlElement? tree = itemValues.Child("criteria-tree");
			Accents.Add(new AccentItem(itemValues.String("item.title"), itemValues.Int("accent-item.number", Accents.Count + 1), CriteriaTree.GetFilter(pc, tree)));
		}
	}

	public List<AccentItem> Accents { get; } = new();

	public int Count => Accents.Count;

	/// <summary>
	/// "gs-acN" of the first accent the person meets, counting them; "" when none.
	/// </summary>
	public string GetAccentClass(Person person)
	{
		foreach (AccentItem accent in Accents)
		{
			if (accent.Criteria.Evaluate(person))
			{
				accent.Count++;
				return "gs-ac" + accent.Number;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Sets every accent's count (-1: no count shown).
	/// </summary>
	public void SetCounts(int count)
	{
		foreach (AccentItem accent in Accents)
			accent.Count = count;
	}
}
