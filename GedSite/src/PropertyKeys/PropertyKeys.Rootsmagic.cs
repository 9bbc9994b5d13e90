/*
 * Holds key strings prefixed "rootsmagic." and the six option words accepted by AppendNote.
 */
namespace PropertyKeys
{
    static class Rootsmagic
    {
        public const string AllowSplitNoteParts = "rootsmagic.allow-split-note-parts";
        /// <summary>
        /// AppendNote options fact-and-witness, witness-and-fact and witness-or-fact differ only in
        /// word order and joiner, so values must be compared whole.
        /// </summary>
        public const string AppendNote = "rootsmagic.append-note";
        public const string AppendNote_BySubjectType = "by-subject-type";
        public const string AppendNote_FactNote = "fact-note";
        public const string AppendNote_FactAndWitness = "fact-and-witness";
        public const string AppendNote_WitnessNote = "witness-note";
        public const string AppendNote_WitnessOrFact = "witness-or-fact";
        public const string AppendNote_WitnessAndFact = "witness-and-fact";
        public const string Subtitle = "rootsmagic.subtitle";
    }
}
