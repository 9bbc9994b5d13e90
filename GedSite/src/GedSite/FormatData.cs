namespace GedSite
	{
	/// <summary>
	/// The keys themselves are implicit in tagging each value as one piece
	/// of the main data type.
	/// </summary>
	public enum FormatDataRecordType
		{
		None = 0,
		Text = 21,
		Witness = 22,
		Summary = 18,
		Person = 12,
		Family = 5,
		FamilyExplorer = 6,
		Citation = 1,
		CitationList = 2,
		CitationReference = 3,
		Exhibits = 4,
		Participant = 11,
		Tag = 19,
		TagSet = 20,
		Field = 7,
		Heading = 8,
		List = 9,
		SubjectName = 17,
		PersonSubject = 16,
		PersonPartner = 15,
		PersonChild = 13,
		PersonParent = 14,
		ParentSection = 10
		}

	/// <summary>
	/// This enumeration tells us which kind of list should be
	/// produced for this FormatTextList.
	/// </summary>
	public enum FormatDataListType
		{
		/// <summary>
		/// RowSeparated is 1 and SemicolonSeparated is 2, so order in code does not reflect the
		/// numbers.
		/// </summary>
		CommaSeparated = 0,
		SemicolonSeparated = 2,
		RowSeparated = 1
		}

	public enum FormatDataExhibitsSection
		{
		Family,
		Parent,
		Person
		}
	}
