/*
 * Names two settings under notes., for adding a note to a global or a local sentence.
 */
namespace PropertyKeys {
	static class Notes {
		public const string AddNoteToGlobalSentence = "notes.add-note-to-global-sentence";
		public const string AddNoteToLocalSentence = "notes.add-note-to-local-sentence";
	}
}
