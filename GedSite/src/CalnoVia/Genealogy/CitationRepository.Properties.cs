/*
 * Reads the citation repositories from the settings file into a list, one for each
 * citation-repository element under the citation-repositories value.
 */
using System.Xml;
using CalnoVia.Properties;

namespace CalnoVia.Genealogy;

public sealed partial class CitationRepository
{
	/// <summary>
	/// The citation repositories of the settings (citation-repositories, one citation-repository
	/// each with its domains, href, id-field and pattern).
	/// </summary>
	public static List<CitationRepository> GetCitationRepositories(PropertiesContext pc)
	{
		List<CitationRepository> result = new();
		PropertyFile file = pc.File;
		XmlElement? list = file.GetValueElement("citation-repositories");
		// A file without the setting yields an empty list, not null.
		if (list == null)
			return result;
		foreach (XmlNode node in list.ChildNodes)
		{
			// Non-element nodes and elements keyed other than citation-repository are skipped.
			if (node is not XmlElement element || element.GetAttribute("k") != "citation-repository")
				continue;
			// The five values are read from the element and passed by position, so their order
			// must match the constructor's parameters.
			result.Add(new CitationRepository(
				file.GetValueString(element, "item.title", false),
				file.GetValueString(element, "citation-repository.domains", false),
				file.GetValueString(element, "citation-repository.href", false),
				file.GetValueString(element, "citation-repository.id-field", false),
				file.GetValueString(element, "citation-repository.pattern", false)));
		}
		return result;
	}
}
