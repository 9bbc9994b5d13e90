using CalnoVia.Genealogy;

namespace GedSite
{
	/// <summary>
	/// Resolves a <see cref="Place"/> reference to a URL.
	/// </summary>
	public static class PlaceLink
	{
		/// <summary>
		/// Place links do not depend on the current page; the HRef is the place page URL.
		/// </summary>
		public static string GetHRef(int id)
		{
			return GetPageHRef(id);
		}

		/// <summary>
		/// Gets the place page HRef.
		/// </summary>
		public static string GetPageHRef(int id)
		{
			return string.Format(GedSitePaths.PlacePageUrlFormat, GedSitePaths.PlacePagesFolderName, id.ToString());
		}

		public static string GetPageFilename(int id)
		{
			return string.Format(GedSitePaths.PlacePageFilenameFormat, id.ToString());
		}
	}
}
