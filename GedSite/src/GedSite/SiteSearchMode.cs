using System;

namespace GedSite
	{
	enum SiteSearchMode
		{
		/// <summary>
		/// The order fixes the underlying values, 0 and 1.
		/// </summary>
		Index,
		FamilyExplorer,
		/// <summary>
		/// The site search, which builds its data from the index.
		/// </summary>
		FamilySearch = Index
		}
	}
