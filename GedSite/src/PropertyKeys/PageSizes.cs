/*
 * Names page-size settings under page-sizes.. Five of them share their identifier and tail with
 * names in Item and are kept apart only by prefix; PeoplePerPage and SourcesPerPage have no such
 * twin.
 */
namespace PropertyKeys {
	static class PageSizes {
		public const string AddReferencesOff = "page-sizes.add-references-off";
		public const string NameIndexReserve = "page-sizes.name-index-reserve";
		public const string NamesPerIndexPage = "page-sizes.names-per-index-page";
		public const string PeoplePerPage = "page-sizes.people-per-page";
		public const string SourcesPerPage = "page-sizes.sources-per-page";
		public const string SurnameIndexReserve = "page-sizes.surname-index-reserve";
		public const string SurnamesPerPage = "page-sizes.surnames-per-page";
	}
}
