/*
 * Ends a sentence at the current output position using configured punctuation and placement rules.
 * The constructor takes the clause and sentence punctuation from strings and the period placement
 * next to parentheses and quotes from "format.period-paren" and "format.period-quote", and
 * parameter codes can override the placement. Emit then adds a period, or no new mark, after the
 * last visible character; when the sentence is continued, it only trims trailing spaces.
 */
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using System.Text;

namespace GedSite.Variables
{
    internal sealed class EndPunctuationHandler : IVariableHandler
    {
        private const string kPeriod = ".";

        private readonly EndOfSentence endOfSentence;

        public EndPunctuationHandler(FormatterContext context, string parameters)
        {
            Handler = this;
            var dispatcher = context.VariableDispatcher as VariableDispatcher;
            var punctuation = dispatcher.GetStringsValue("strings-sentences.clause-punctuation");
            var endPuncuation = dispatcher.GetStringsValue("strings-sentences.sentence-punctuation");
            // A property value of "after", in any case, places the period after; anything else,
            // including a missing value, places it before.
            var periodAfterParen = GetPosition(dispatcher, "period-paren");
            var periodAfterQuote = GetPosition(dispatcher, "period-quote");
            // Parameters are a chain of codes that are consumed one at a time; the last code for
            // the same mark wins, and any unknown code fails the parse with ParserException.
            var cp = new CodeAndParameters(parameters);
            while (cp.Code.Length > 0)
            {
                switch (cp.Code)
                {
                    case "AP":
                        periodAfterParen = EndOfSentence.PeriodPosition.After;
                        break;
                    case "BP":
                        periodAfterParen = EndOfSentence.PeriodPosition.Before;
                        break;
                    case "AQ":
                        periodAfterQuote = EndOfSentence.PeriodPosition.After;
                        break;
                    case "BQ":
                        periodAfterQuote = EndOfSentence.PeriodPosition.Before;
                        break;
                    default:
                        throw new ParserException($"Unrecognized Parameter '{cp.Code}'");
                }
                cp.Reset(cp.Parameters);
            }
            endOfSentence = new EndOfSentence(punctuation, endPuncuation)
            {
                PeriodAndParen = periodAfterParen,
                PeriodAndQuote = periodAfterQuote
            };
        }

        public IVariableHandler Handler { get; }
        public bool IncludePrefix { get; set; }
        public bool Emit(FormatterContext context, string parameters)
        {
            var vc = (context.VariableDispatcher as VariableDispatcher).VariableContext;
            var sb = context.StringBuilder;
            if (!vc.IsContinued)
            {
                // HTML tags are skipped, so "Born 1900.</b>" yields '.' and no second period is
                // added.
                var c = GetLastVisibleCharacter(sb);
                if (endOfSentence.EndingPunctuation.IndexOf(c) == -1)
                {
                    // The last visible character is not already punctuation, so a period is added
                    // through EndOfSentence, which applies the paren and quote placement.
                    endOfSentence.AddEndingText(sb, kPeriod);
                }
                else
                {
                    endOfSentence.AddEndingText(sb, "\0");
                }
            }
            else
            {
                // A continued sentence gets no punctuation; only trailing spaces are removed so
                // the next part can join it.
                while (sb.Length > 0)
                {
                    if (sb[^1] != ' ')
                    {
                        break;
                    }
                    sb.Length--;
                }
            }
            return true;
        }

        private static EndOfSentence.PeriodPosition GetPosition(VariableDispatcher dispatcher, string key)
        {
            var name = $"format.{key}";
            var value = dispatcher.VariableContext.PropertiesContext.File.GetValueString(name);
            return value.EqualsIgnoreCase("after") ? EndOfSentence.PeriodPosition.After : EndOfSentence.PeriodPosition.Before;
        }

        /// <summary>
        /// Scans backward, treating '&gt;' as the start of a tag and '&lt;' as its end. It returns
        /// the first character above space outside a tag, or '\0' when there is none.
        /// </summary>
        private static char GetLastVisibleCharacter(StringBuilder sb)
        {
            var insideTag = false;
            var offset = sb.Length;
            while (offset > 0)
            {
                var c = sb[--offset];
                if (c == '<')
                {
                    insideTag = false;
                    continue;
                }

                if (c == '>')
                {
                    insideTag = true;
                    continue;
                }

                if (!insideTag && c > ' ')
                {
                    return c;
                }
            }
            return '\0';
        }
    }
}
