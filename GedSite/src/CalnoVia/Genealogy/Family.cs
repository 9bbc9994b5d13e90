namespace CalnoVia.Genealogy;

/// <summary>
/// A couple (or single parent) with their children, and the family's own events.
/// </summary>
public sealed class Family : IHasExhibits, IGenItem
{
	private GenDateRange? _sortDate;

	public Family(int id)
	{
		ID = id;
	}

	public int ID { get; }

	/// <summary>
	/// Parents (father, mother or parent codes) and children.
	/// </summary>
	public Participants Participants { get; set; } = new();

	/// <summary>
	/// The family's events (marriage, divorce, ...), also found in each parent's tags.
	/// </summary>
	public List<TagEvent> Tags { get; } = new();

	/// <summary>
	/// The first marriage event, or null.
	/// </summary>
	public TagEvent? Marriage { get; set; }

	public List<Exhibit> Exhibits { get; } = new();

	public Person? Father => Participants.FirstOrDefault(p => p.Code == ParticipantCode.Father)?.Person;

	public Person? Mother => Participants.FirstOrDefault(p => p.Code == ParticipantCode.Mother)?.Person;

	public IEnumerable<Person> Parents => Participants.Where(p => p.IsParent).Select(p => p.Person);

	public IEnumerable<Person> Children => Participants.Where(p => p.IsChild).Select(p => p.Person);

	/// <summary>
	/// The date the family sorts by: the one assigned, else the marriage's sort date, else the
	/// earliest family event, else the earliest child birth.
	/// </summary>
	public GenDateRange SortDate => _sortDate ??= GetSortDate();

	public void AssignSortDate(GenDateRange sortDate)
	{
		_sortDate = sortDate;
	}

	private GenDateRange GetSortDate()
	{
		if (Marriage != null && !Marriage.SortDate.IsEmpty)
			return Marriage.SortDate;
		GenDateRange result = new GenDateRange();
		foreach (TagEvent tag in Tags)
			result = GenDateRange.MinNotUnassigned(result, tag.SortDate);
		if (result.IsEmpty)
		{
			foreach (Person child in Children)
			{
				if (child.Birth != null)
					result = GenDateRange.MinNotUnassigned(result, child.Birth.SortDate);
			}
		}
		return result;
	}

	public override string ToString() => $"Family {ID}";
}
