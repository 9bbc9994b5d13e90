/*
 * Tokenizes text for GedSite text codes written in square brackets, with backslash as the escape
 * character. After tokenizing, AdjustTokens turns bracketed words that cannot be codes back into
 * plain text with their brackets restored, so they pass through as written.
 */
using CalnoVia.VariableFormatter;

namespace GedSite
{
    public sealed class GedSiteTextCodesParser
        :
            Parser
    {
        const char kTokenCharVariableStart = '[';
        const char kTokenCharVariabelEnd = ']';
        const int kMaximumVariableLengthDefault = 16;


        public GedSiteTextCodesParser()
        {
            tokenTypeByChar = new();
            SetTokenCharacter(kTokenCharVariableStart, TokenType.VariableStart);
            SetTokenCharacter(kTokenCharVariabelEnd, TokenType.VariableEnd);
            escapeCharacter = '\\';
            SetSymbolCharacters();
            this.MaximumVariableLength = kMaximumVariableLengthDefault;
        }

        public int MaximumVariableLength { get; set; }


        protected override void AdjustTokens()
        {
            // Such a Word token is rewritten in place as Text.
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];

                if (
                        t.TokenType == TokenType.Word
                        &&
                        InvalidTextCode(t.Text))
                {
                    t.Text = $"{kTokenCharVariableStart}{t.Text}{kTokenCharVariabelEnd}";
                    t.TokenType = TokenType.Text;
                }

            }

        }

        /// <summary>
        /// A word is not a code when a space comes before the first colon ("see note: x"), when it
        /// has a space but no colon ("a b"), or when it has no colon and is longer than
        /// MaximumVariableLength, 16 by default; "PERSON:I1 x" passes because the colon comes
        /// first.
        /// </summary>
        private bool InvalidTextCode(string text)
        {
            var idxColon = text.IndexOf(':');

            var idxSpace = text.IndexOf(' ');

            if (idxColon != -1
                &&
                idxSpace != -1
                &&
                idxSpace < idxColon)
            {
                return true;
            }

            if (idxColon == -1 && idxSpace != -1)
            {
                return true;
            }

            if (idxColon == -1 && text.Length > MaximumVariableLength)
            {
                return true;
            }

            return false;
        }
    }
}
