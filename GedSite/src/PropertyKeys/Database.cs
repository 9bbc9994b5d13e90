/*
 * Holds the dotted setting keys under "database." as string constants, plus four short values
 * named after CharValue that carry no prefix.
 */
namespace PropertyKeys {
    static class Database {
        /// <summary>
        /// The trailing underscore is needed because C# forbids a member with the same name as its
        /// enclosing class.
        /// </summary>
        public const string Database_ = "database.database";
        public const string CharValue = "database.char-value";
        public const string CharValue_FromFile = "from-file";
        public const string CharValue_Ansel = "ansel";
        public const string CharValue_Ascii = "ascii";
        public const string CharValue_Utf8 = "utf-8";
        public const string CapitalizeTitle = "database.capitalize-title";
        public const string CapitalizeSurname = "database.capitalize-surname";
        public const string CapitalizeGiven = "database.capitalize-given";
        public const string CapitalizeSuffix = "database.capitalize-suffix";
        public const string Dataset = "database.dataset";
        public const string UseGlobalSentence = "database.use-global-sentence";
        public const string UseLocalSentence = "database.use-local-sentence";
    }
}
