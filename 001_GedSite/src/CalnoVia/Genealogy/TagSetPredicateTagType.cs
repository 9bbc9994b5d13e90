using CalnoVia.Properties;

namespace CalnoVia.Genealogy;

/// <summary>
/// Lets through the tags a tag set may show by their type: with namesOnly only names; otherwise a
/// birth that has nothing but a sort date (no date, place or memo) is left out when
/// tags.omit-sortdate-only-birth is set.
/// </summary>
public sealed class TagSetPredicateTagType : ITagSetPredicate
{
	private readonly bool _namesOnly;
	private readonly bool _omitSortDateOnlyBirth;

	public TagSetPredicateTagType(PropertiesContext pc) : this(pc, false)
	{
	}

	public TagSetPredicateTagType(PropertiesContext pc, bool namesOnly)
	{
		_namesOnly = namesOnly;
		_omitSortDateOnlyBirth = pc.File.GetValueBoolean("tags.omit-sortdate-only-birth", false);
	}

	public bool Filter(Participant participant, TagSetTag tag)
	{
		Tag? t = tag?.Tag;
		if (t == null)
			return !_namesOnly;
		if (_namesOnly)
			return t is TagName;
		if (_omitSortDateOnlyBirth && t.TagType.Group == TagGroup.Birth && t.Date.IsEmpty && t.Place == null
			&& t.Memo[Tag.kMemoText].Length == 0 && t.Memo[Tag.kMemoValue].Length == 0)
			return false;
		return true;
	}
}
