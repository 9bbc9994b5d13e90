/*
 * Inert IPlaceLinks: zero services, AddP1toP2 off, GetLinks always empty.
 */
using CalnoVia.Genealogy;

namespace GedSite.Mapping
{
	public sealed class NoPlaceLinks : IPlaceLinks
	{
		public bool AddP1toP2 => false;

		public int ServiceCount => 0;

		public string GetLinks(TagEvent tagEvent, Place place, bool enableLinks, bool enablePlaceInformation)
		{
			return string.Empty;
		}
	}
}
