namespace CalnoVia.Genealogy;

/// <summary>
/// An ancestor in an ancestor line: generation 0 and Ahnentafel number 1 are the person the line
/// leads to, their father is 2 and their mother 3.
/// </summary>
public interface IAncestorNode
{
	Person Person { get; }
	int Generation { get; }
	long Ahnentafel { get; }
}

/// <summary>
/// A descendant in a descendant line: the progenitor is generation 0; ChildIndex is the place among
/// the parent's children, from 0.
/// </summary>
public interface IDescendantNode
{
	Person Person { get; }
	int Generation { get; }
	int ChildIndex { get; }
}

/// <summary>
/// The parents a lineage follows: those of each family where the person is a child, the primary family first.
/// </summary>
internal static class Lineage
{
	public static IEnumerable<Person> GetParents(Person person)
	{
		List<Person> parents = new();
		if (person.Father != null)
			parents.Add(person.Father);
		if (person.Mother != null)
			parents.Add(person.Mother);
		foreach (Family family in person.Families)
		{
			if (family.Participants.Get(person)?.IsChild != true)
				continue;
			foreach (Person parent in family.Parents)
			{
				if (!parents.Contains(parent))
					parents.Add(parent);
			}
		}
		return parents;
	}

	public static IEnumerable<Person> GetChildren(Person person)
	{
		foreach (Family family in person.GetFamiliesWhereParent())
		{
			foreach (Person child in family.Children)
				yield return child;
		}
	}
}

/// <summary>
/// The ancestors of a person, each once (by the shortest line, the lowest number).
/// </summary>
public sealed class AncestorNodes
{
	private sealed class Node : IAncestorNode
	{
		public Node(Person person, int generation, long ahnentafel, Node? child)
		{
			Person = person;
			Generation = generation;
			Ahnentafel = ahnentafel;
			Child = child;
		}

		public Person Person { get; }
		public int Generation { get; }
		public long Ahnentafel { get; }
		public Node? Child { get; }
	}

	private readonly Dictionary<int, Node> _nodes = new();

	/// <summary>
	/// Adds the person and all their ancestors, the person as Ahnentafel number 1.
	/// </summary>
	public void AddAncestors(Person root)
	{
		_nodes.Clear();
		Queue<Node> queue = new();
		Node first = new Node(root, 0, 1, null);
		_nodes[root.ID] = first;
		queue.Enqueue(first);
		while (queue.Count > 0)
		{
			Node node = queue.Dequeue();
			AddParent(queue, node, node.Person.Father, 0);
			AddParent(queue, node, node.Person.Mother, 1);
		}
	}

	private void AddParent(Queue<Node> queue, Node child, Person? parent, int add)
	{
		if (parent == null || _nodes.ContainsKey(parent.ID))
			return;
		// Numbers double each generation; past 62 generations they would overflow, and the line stops.
		if (child.Generation >= 62)
			return;
		Node node = new Node(parent, child.Generation + 1, child.Ahnentafel * 2 + add, child);
		_nodes[parent.ID] = node;
		queue.Enqueue(node);
	}

	public bool Contains(Person person) => _nodes.ContainsKey(person.ID);

	/// <summary>
	/// The line from the person (line[0]) down to the root, or null when the person is not an ancestor of the root.
	/// </summary>
	public List<IAncestorNode>? GetLine(Person person)
	{
		if (!_nodes.TryGetValue(person.ID, out Node? node))
			return null;
		List<IAncestorNode> line = new();
		for (Node? n = node; n != null; n = n.Child)
			line.Add(n);
		return line;
	}
}

/// <summary>
/// The descendants of a progenitor, each once (by the first line found, generation by generation).
/// </summary>
public sealed class Descendants
{
	private sealed class Node : IDescendantNode
	{
		public Node(Person person, int generation, int childIndex, Node? parent)
		{
			Person = person;
			Generation = generation;
			ChildIndex = childIndex;
			Parent = parent;
		}

		public Person Person { get; }
		public int Generation { get; }
		public int ChildIndex { get; }
		public Node? Parent { get; }
	}

	private readonly Person _progenitor;
	private readonly Dictionary<int, Node> _nodes = new();

	public Descendants(Person progenitor)
	{
		_progenitor = progenitor;
	}

	public void AddDescendants()
	{
		_nodes.Clear();
		Queue<Node> queue = new();
		Node first = new Node(_progenitor, 0, 0, null);
		_nodes[_progenitor.ID] = first;
		queue.Enqueue(first);
		while (queue.Count > 0)
		{
			Node node = queue.Dequeue();
			int index = 0;
			foreach (Family family in node.Person.GetFamiliesWhereParent())
			{
				foreach (Person child in family.Children)
				{
					if (!_nodes.ContainsKey(child.ID))
					{
						Node childNode = new Node(child, node.Generation + 1, index, node);
						_nodes[child.ID] = childNode;
						queue.Enqueue(childNode);
					}
					index++;
				}
			}
		}
	}

	public bool Contains(Person person) => _nodes.ContainsKey(person.ID);

	/// <summary>
	/// The line from the person (line[0]) up to the progenitor, or null when the person does not descend from the progenitor.
	/// </summary>
	public List<IDescendantNode>? GetLine(Person person)
	{
		if (!_nodes.TryGetValue(person.ID, out Node? node))
			return null;
		List<IDescendantNode> line = new();
		for (Node? n = node; n != null; n = n.Parent)
			line.Add(n);
		return line;
	}
}

/// <summary>
/// How a person is related to the subject of a <see cref="RelationshipCalculator"/>.
/// </summary>
public sealed class Relationship
{
	public Relationship(Person commonAncestor, int generationsToTarget, int generationsToOther)
	{
		CommonAncestor = commonAncestor;
		GenerationsToTarget = generationsToTarget;
		GenerationsToOther = generationsToOther;
	}

	public Person CommonAncestor { get; }

	/// <summary>
	/// Generations from the subject up to the common ancestor: 0 when the other person descends from the subject.
	/// </summary>
	public int GenerationsToTarget { get; }

	/// <summary>
	/// Generations from the other person up to the common ancestor: 0 when the subject descends from them.
	/// </summary>
	public int GenerationsToOther { get; }
}

/// <summary>
/// Finds the nearest common ancestor of the subject and another person, and lines of descent
/// from the subject's ancestors down to the subject.
/// </summary>
public sealed class RelationshipCalculator
{
	private readonly Person _subject;
	private readonly Dictionary<int, (int Distance, int ChildId)> _subjectAncestors;

	public RelationshipCalculator(IEnumerable<Person> people, Person subject)
	{
		_subject = subject;
		_subjectAncestors = GetAncestors(subject);
	}

	/// <summary>
	/// The common ancestor found by the last <see cref="FindRelationship"/>.
	/// </summary>
	public Person CommonAncestor { get; private set; } = null!;

	private static Dictionary<int, (int Distance, int ChildId)> GetAncestors(Person person)
	{
		Dictionary<int, (int, int)> result = new() { [person.ID] = (0, -1) };
		Queue<(Person Person, int Distance)> queue = new();
		queue.Enqueue((person, 0));
		while (queue.Count > 0)
		{
			(Person current, int distance) = queue.Dequeue();
			foreach (Person parent in Lineage.GetParents(current))
			{
				if (result.ContainsKey(parent.ID))
					continue;
				result[parent.ID] = (distance + 1, current.ID);
				queue.Enqueue((parent, distance + 1));
			}
		}
		return result;
	}

	/// <summary>
	/// The relationship through the nearest common ancestor, or null when the two are not related by blood.
	/// </summary>
	public Relationship? FindRelationship(Person other)
	{
		Dictionary<int, (int Distance, int ChildId)> otherAncestors = GetAncestors(other);
		int bestId = -1, bestTotal = int.MaxValue, bestSubject = 0, bestOther = 0;
		foreach (KeyValuePair<int, (int Distance, int ChildId)> pair in _subjectAncestors)
		{
			if (!otherAncestors.TryGetValue(pair.Key, out (int Distance, int ChildId) o))
				continue;
			int total = pair.Value.Distance + o.Distance;
			if (total < bestTotal || (total == bestTotal && pair.Value.Distance < bestSubject))
			{
				bestId = pair.Key;
				bestTotal = total;
				bestSubject = pair.Value.Distance;
				bestOther = o.Distance;
			}
		}
		if (bestId < 0)
			return null;
		Person ancestor = FindPerson(bestId, other);
		CommonAncestor = ancestor;
		return new Relationship(ancestor, bestSubject, bestOther);
	}

	private Person FindPerson(int id, Person other)
	{
		if (id == _subject.ID)
			return _subject;
		if (id == other.ID)
			return other;
		return Database.People.GetItemOrNull(id) ?? FindAncestor(_subject, id) ?? other;
	}

	private static Person? FindAncestor(Person person, int id)
	{
		HashSet<int> seen = new();
		Queue<Person> queue = new();
		queue.Enqueue(person);
		while (queue.Count > 0)
		{
			Person current = queue.Dequeue();
			if (current.ID == id)
				return current;
			foreach (Person parent in Lineage.GetParents(current))
			{
				if (seen.Add(parent.ID))
					queue.Enqueue(parent);
			}
		}
		return null;
	}

	/// <summary>
	/// The IDs from the ancestor down to the descendant (the subject), both included; empty when
	/// the ancestor is not one of the subject's.
	/// </summary>
	public List<int> GetLineOfAscent(int ancestorId, int descendantId)
	{
		List<int> line = new();
		if (!_subjectAncestors.ContainsKey(ancestorId))
			return line;
		int id = ancestorId;
		while (id >= 0)
		{
			line.Add(id);
			if (id == descendantId)
				break;
			id = _subjectAncestors[id].ChildId;
		}
		return line;
	}
}

/// <summary>
/// Two people as a key: the same two IDs give the same key.
/// </summary>
public readonly struct CoupleKey : IEquatable<CoupleKey>
{
	public CoupleKey(int id1, int id2)
	{
		Low = Math.Min(id1, id2);
		High = Math.Max(id1, id2);
	}

	public int Low { get; }
	public int High { get; }

	public bool Equals(CoupleKey other) => Low == other.Low && High == other.High;

	public override bool Equals(object? obj) => obj is CoupleKey other && Equals(other);

	public override int GetHashCode() => (Low * 397) ^ High;

	public override string ToString() => $"{Low}-{High}";
}
