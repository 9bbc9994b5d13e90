/*
 * Names settings under names., with value constants for name links, pronoun substitution and
 * suffix delimiter.
 */
namespace PropertyKeys {
	static class Names {
		public const string FirstPageContent = "names.first-page-content";
		public const string LabelSurnameIndex = "names.label-surname-index";
		public const string NameLinks = "names.name-links";
		public const string NameLinks_AllReferences = "all-references";
		public const string NameLinks_FirstReference = "first-reference";
		public const string PronounSubstitution = "names.pronoun-substitution";
		/// <summary>
		/// The five pronoun values run from never to always, with last-person-same,
		/// last-gender-same and always-except-first in between. "always" is the start of
		/// "always-except-first", so only a whole-string match tells them apart.
		/// </summary>
		public const string PronounSubstitution_Never = "never";
		public const string PronounSubstitution_LastPersonSame = "last-person-same";
		public const string PronounSubstitution_LastGenderSame = "last-gender-same";
		public const string PronounSubstitution_AlwaysExceptFirst = "always-except-first";
		public const string PronounSubstitution_Always = "always";
		public const string SuffixDelimiter = "names.suffix-delimiter";
		public const string SuffixDelimiter_None = "none";
		public const string SuffixDelimiter_CommaSpace = "comma-space";
	}
}
