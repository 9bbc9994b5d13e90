using System;

namespace GedSite
	{
	enum SiteSearchMode
		{
		/// <summary>
		/// The order fixes the underlying values, 0 and 1.
		/// </summary>
		Index,
		FamilyExplorer
		}
	}
