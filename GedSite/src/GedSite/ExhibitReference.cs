using CalnoVia.Genealogy;
using GedSite.ExhibitHandlers;

namespace GedSite;

/// <summary>
/// An exhibit as it was shown on a page: the handler that rendered it, the exhibit, the page it is
/// on and what it hangs on. The exhibit gallery lists these.
/// </summary>
internal sealed class ExhibitReference : IComparable<ExhibitReference>
{
	public ExhibitReference(ExhibitHandler handler, string pageHRef, IHasExhibits referrer)
	{
		Handler = handler;
		Exhibit = handler.Exhibit!;
		SiteFileName = handler.SiteFileName ?? string.Empty;
		PageHRef = pageHRef;
		Referrer = referrer;
		// A person's own exhibits are rendered as Individual (the person image settings); the
		// gallery files them under Person.
		ParentType = handler.Parent is ExhibitParent parent && parent != ExhibitParent.Individual ? parent : GetParentType(referrer);
	}

	public ExhibitHandler Handler { get; }

	public Exhibit Exhibit { get; }

	/// <summary>
	/// The exhibit's file name in the site, as the handler gave it.
	/// </summary>
	public string SiteFileName { get; }

	/// <summary>
	/// The page the exhibit is shown on.
	/// </summary>
	public string PageHRef { get; }

	public IHasExhibits Referrer { get; }

	public ExhibitParent ParentType { get; }

	private static ExhibitParent GetParentType(IHasExhibits referrer) => referrer switch
	{
		Family => ExhibitParent.Family,
		Tag => ExhibitParent.Tag,
		Citation => ExhibitParent.SourceCitation,
		Source => ExhibitParent.Source,
		Place => ExhibitParent.Place,
		_ => ExhibitParent.Person,
	};

	/// <summary>
	/// The date the exhibit sorts by: its event's, its family's, or its person's birth.
	/// </summary>
	private GenDateRange SortDate => Referrer switch
	{
		Tag tag => tag.SortDate,
		Family family => family.SortDate,
		Person person => person.Birth?.SortDate ?? GenDate.genDefaultDate,
		_ => GenDate.genDefaultDate,
	};

	/// <summary>
	/// By date, then by the exhibit's number.
	/// </summary>
	public int CompareTo(ExhibitReference? other)
	{
		if (other is null)
			return 1;
		int result = SortDate.CompareTo(other.SortDate);
		return result != 0 ? result : Exhibit.ID.CompareTo(other.Exhibit.ID);
	}

	public static readonly Comparison<ExhibitReference> SortFileNameComparison =
		(a, b) => Compare(Path.GetFileName(a.Exhibit.FilePath ?? string.Empty), Path.GetFileName(b.Exhibit.FilePath ?? string.Empty), a, b);

	public static readonly Comparison<ExhibitReference> SortTitleComparison =
		(a, b) => Compare(a.Exhibit.Title, b.Exhibit.Title, a, b);

	public static readonly Comparison<ExhibitReference> SortShortTitleComparison =
		(a, b) => Compare((a.Exhibit as ImageExhibit)?.ShortTitle, (b.Exhibit as ImageExhibit)?.ShortTitle, a, b);

	/// <summary>
	/// By the captions the preference gives.
	/// </summary>
	public static Comparison<ExhibitReference> SortCaptionComparison(ImageCaptionPreference preference) =>
		(a, b) => Compare((a.Exhibit as ImageExhibit)?.Caption(preference) ?? a.Exhibit.Title, (b.Exhibit as ImageExhibit)?.Caption(preference) ?? b.Exhibit.Title, a, b);

	private static int Compare(string? x, string? y, ExhibitReference a, ExhibitReference b)
	{
		int result = string.Compare(x ?? string.Empty, y ?? string.Empty, StringComparison.CurrentCultureIgnoreCase);
		return result != 0 ? result : a.CompareTo(b);
	}
}

/// <summary>
/// The exhibits shown on the site's pages, in the order they were shown.
/// </summary>
internal sealed class ExhibitReferences : List<ExhibitReference>
{
}
