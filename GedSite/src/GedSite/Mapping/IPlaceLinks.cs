using CalnoVia.Genealogy;
using CalnoVia.Html;

namespace GedSite.Mapping
	{
	/// <summary>
	/// IPlaceLinks emits the code for an :flag: icon that connects
	/// to a person's map. Note that IMapServices provide the JS to
	/// support the map execution environment.
	/// </summary>
	public interface IPlaceLinks
		{
		/// <summary>
		/// Counts the map services that links are produced for.
		/// </summary>
		int ServiceCount { get; }
		bool AddP1toP2 { get; }
		string GetLinks(TagEvent tagEvent, 
						Place place,
						bool enableLinks,
						bool enablePlaceInformation
						);
		}
	}
