namespace CalnoVia.Genealogy;

/// <summary>
/// Where a person's page is: the folder group and the page number.
/// </summary>
public sealed class PersonGroupAndPage
{
	/// <summary>
	/// No person page (outside person pages).
	/// </summary>
	public static readonly PersonGroupAndPage NoPersonGroupAndPage = new PersonGroupAndPage(0, 0);

	public PersonGroupAndPage(int group, int page)
	{
		Group = group;
		Page = page;
	}

	public int Group { get; }
	public int Page { get; }
}

/// <summary>
/// Puts people on person pages by ID: each page holds the people of peoplePerPage consecutive IDs,
/// and each group (folder) holds <see cref="kPagesPerGroup"/> pages, so a person's page never
/// moves when others are added or left out.
/// </summary>
public sealed class PersonPageGroups
{
	public const int kPagesPerGroup = 100;

	private readonly int _peoplePerPage;

	public PersonPageGroups(int peoplePerPage)
	{
		_peoplePerPage = Math.Max(1, peoplePerPage);
	}

	public int GetPageNumber(int id) => Math.Max(0, id - 1) / _peoplePerPage + 1;

	public int GetGroupNumberByPageNumber(int pageNumber) => Math.Max(0, pageNumber - 1) / kPagesPerGroup + 1;

	public PersonGroupAndPage GetLocation(int id)
	{
		int page = GetPageNumber(id);
		return new PersonGroupAndPage(GetGroupNumberByPageNumber(page), page);
	}
}

/// <summary>
/// Links to person pages.
/// </summary>
public interface IPersonHRef
{
	string GetPagePathByPersonID(int id);
	string GetGroupPathByPersonID(int id);
	string GetHRef(int id);
	string GetHRef(PersonGroupAndPage currentPersonLocation, int id);
	string GetFullHRef(int id);
	string GetPageHRef(int currentPageNumber, int targetPageNumber);
	string GetLinkOrName(int id, string name);
}

/// <summary>
/// Has the person a page is being written about.
/// </summary>
public interface ISubject
{
	Person Subject { get; set; }
}

/// <summary>
/// Orders events.
/// </summary>
public static class TagSort
{
	/// <summary>
	/// By sort date, then by group (births before deaths on the same date).
	/// </summary>
	public static int CompareSortDateAndGroup(TagEvent a, TagEvent b)
	{
		int result = a.SortDate.CompareTo(b.SortDate);
		if (result == 0)
			result = GroupOrder(a.TagType.Group).CompareTo(GroupOrder(b.TagType.Group));
		return result;
	}

	private static int GroupOrder(TagGroup group) => group switch
	{
		TagGroup.Birth => 0,
		TagGroup.Baptism => 1,
		TagGroup.Death => 8,
		TagGroup.Burial => 9,
		_ => 5,
	};
}
