/*
 * Holds twenty-seven search form key strings prefixed "strings-search.", covering field labels,
 * result prefixes, buttons, two search modes and messages.
 */
namespace PropertyKeys
{
    static class StringsSearch
    {
        public const string BasicMode = "strings-search.basic-mode";
        /// <summary>
        /// Birth year, death year, father, mother and spouse each have both a Label key and a
        /// Prefix key. Given, subject and surname have only a Label key. Name variation and
        /// reference have only a Prefix key, and PlacePrefix and PlacesLabel use singular and
        /// plural nouns.
        /// </summary>
        public const string BirthYearLabel = "strings-search.birth-year-label";
        public const string BirthYearPrefix = "strings-search.birth-year-prefix";
        public const string DeathYearLabel = "strings-search.death-year-label";
        public const string DeathYearPrefix = "strings-search.death-year-prefix";
        public const string FatherLabel = "strings-search.father-label";
        public const string FatherPrefix = "strings-search.father-prefix";
        public const string GivenLabel = "strings-search.given-label";
        public const string MotherLabel = "strings-search.mother-label";
        public const string MotherPrefix = "strings-search.mother-prefix";
        public const string NameVariationPrefix = "strings-search.name-variation-prefix";
        /// <summary>
        /// Button keys are not named uniformly: NextButton and PreviousButton end in Button, while
        /// ResetButtonLabel and SubmitButtonLabel end in Label.
        /// </summary>
        public const string NextButton = "strings-search.next-button";
        public const string NoMatches = "strings-search.no-matches";
        public const string PlacePrefix = "strings-search.place-prefix";
        public const string PlacesLabel = "strings-search.places-label";
        public const string PreviousButton = "strings-search.previous-button";
        public const string ReferencePrefix = "strings-search.reference-prefix";
        public const string RegularExpressionsMode = "strings-search.regular-expressions-mode";
        public const string ResetButtonLabel = "strings-search.reset-button-label";
        public const string ResultCounts = "strings-search.result-counts";
        public const string SearchResults = "strings-search.search-results";
        public const string SpouseLabel = "strings-search.spouse-label";
        public const string SpousePrefix = "strings-search.spouse-prefix";
        public const string SubjectLabel = "strings-search.subject-label";
        public const string SubmitButtonLabel = "strings-search.submit-button-label";
        public const string SurnameLabel = "strings-search.surname-label";
        public const string ThresholdMessage = "strings-search.threshold-message";
    }
}
