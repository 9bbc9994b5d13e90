/*
 * Maps short keywords to formatter variable templates and builds template text from either one
 * keyword or a space-separated list of them. A single static dictionary backs both conversions. It
 * is built once, when the class is first used. The word "sentence" is checked first, ignoring
 * case, and becomes "[SENTENCE]". Dictionary lookups are case-sensitive, and an unknown keyword
 * raises an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CalnoVia.Text;

namespace GedSite.Variables;

internal static class KeywordVariables
{
    /// <summary>
    /// Has no initializer of its own; InitializeKeywords sets it while initializing
    /// _keywordToVariable, so both fields hold the same dictionary.
    /// </summary>
    private static Dictionary<string, string> _keywordViaSpan;
    private static readonly Dictionary<string, string> _keywordToVariable = InitializeKeywords();

    private static Dictionary<string, string> InitializeKeywords()
    {
        // Uses the default comparer, so only these exact lower-case keys match. Keys such as
        // spouse and other-principal-image expand to several variables in nested angle-bracket
        // groups, some with escaped HTML markup.
        Dictionary<string, string> dictionary =
            new(32)
            {
                { "age", "[S:A]" },
                { "age-text", "[S:A:TEXT]" },
                { "age-torc", "[S:A:TORC]" },
                { "citations", "[CITATIONS]" },
                { "date", "[T:D:NP]" },
                { "exhibits", "[EXHIBITS]" },
                { "exhibits-embedded", "[EXHIBITS-EMBEDDED]" },
                { "exhibits-linked", "[EXHIBITS-LINKED]" },
                { "label", "[T:TL]" },
                { "label-or-role", "[S:RLORTL]" },
                { "memo", "[T:M]" },
                { "name-tag", "[N:NP]" },
                { "other-people", "[AO:N:NS]" },
                { "other-principal", "[PO1:N:NS]" },
                { "other-principal-image", "<[PO1:PI:100:125:inline::F:F]|\\<div class=\"gs-cl-placeholder-[PO1:GENDER]\"\\>\\</div\\>>" },
                { "other-principals", "[PO:N:NS]" },
                { "other-principals-nrl", "[PO:NRL]" },
                { "other-principals-orp", "[PO:NRL:ORP]" },
                { "people", "[A:N:NS]" },
                { "place", "[T:L:NP:NS]" },
                { "place2", "[T:L:I2:CG:NP:NS]" },
                { "place3", "[T:L:I3:CG:NP:NS]" },
                { "principal", "[C:N:NS]" },
                { "principals", "[P:N:NS]" },
                { "role", "[S:RL]" },
                { "spouse", "<[PO:N:NS]<, [PO:LSP]>>" },
                { "spouse-with-picture", "<<[PO1:PI:::inline::F:F]>\\<div class=\"gs-cl-people\"\\>[PO:N:NS]<\\<span class=\"gs-cl-sp-lsp\"\\>[PO:LSP:B]\\</span\\>>\\</div\\>>" },
                { "subject", "[S:N:NS]" },
                { "tag-note", "[T:M:NOTE]" },
                { "tag-text", "[T:M:TEXT]" },
                { "witness-role", "[S:WRL]" },
                { "year", "[T:Y:R:NP]" },
                { "age-ad", "[S:A:AD]" },
                { "age-l", "[S:A:L]" },
                { "age-lad", "[S:A:LAD]" },
                { "age-death", "[S:A:NAD]" },
                { "date-birth", "[S:PB:D:NP]" },
                { "date-death", "[S:PD:D:NP]" },
                { "date-last-edited", "[S:LED]" },
                { "father", "[S:FATHER:N:NS]" },
                { "gender", "[S:Gender]" },
                { "given-name", "[S:N:NS:Given]" },
                { "id", "[S:ID]" },
                { "lifespan", "[S:LSP]" },
                { "primary-image", "[S:PI:center:200:250]" },
                { "mother", "[S:MOTHER:N:NS]" },
                { "name", "[S:N:NS]" },
                { "name-middle-initials", "[S:N:NS:MI]" },
                { "name-reversed", "[S:N:NS:SF]" },
                { "name-rev-mi", "[S:N:NS:SF:MI]" },
                { "surname", "[S:N:NS:Surname]" },
                { "year-birth", "[S:PB:D:Y:R:NP]" },
                { "year-death", "[S:PD:D:Y:R:NP]" },
            };

        // The same dictionary serves the lookup of each keyword of the input.
        _keywordViaSpan = dictionary;

        return dictionary;
    }

    /// <summary>
    /// Each keyword becomes a group "&lt;...&gt;" holding its template, and every group after the
    /// first opens with "[+:, ]". For example, "age date" gives "&lt;[S:A]&gt;&lt;[+:,
    /// ][T:D:NP]&gt;". "sentence" is recognized only as the whole input, not as one word of a list.
    /// </summary>
    public static string ConvertKeywordsToSentence(string keywordsString)
    {
        if (keywordsString.Equals("sentence", StringComparison.OrdinalIgnoreCase))
        {
            return "[SENTENCE]";
        }

        StringBuilder stringBuilder = StringBuilderPool.Get();

        try
        {
            // Splits on single spaces only. Doubled spaces, a leading or trailing space, or an
            // empty input each produce an empty part, which fails the length test below and
            // throws. Trim only strips other whitespace, such as tabs.
            foreach (string keywordPart in keywordsString.Split(' '))
            {
                string keywordSpan = keywordPart.Trim();

                if (keywordSpan.Length != 0 && _keywordViaSpan.TryGetValue(keywordSpan, out string? variable))
                {
                    stringBuilder.Append('<');
                    // Right after '<' is appended, the length is 1 only for the first keyword, so
                    // the separator precedes every later one.
                    if (stringBuilder.Length > 1)
                    {
                        stringBuilder.Append("[+:, ]");
                    }
                    stringBuilder.Append(variable);
                    stringBuilder.Append('>');
                }
                else
                {
                    throw new ArgumentException($"Unknown keyword '{keywordSpan}' in '{keywordsString}'");
                }
            }

            // The string is taken before the finally block returns the builder to the pool, and
            // the builder goes back even when an unknown keyword throws.
            return stringBuilder.ToString();
        }
        finally
        {
            StringBuilderPool.Return(stringBuilder);
        }
    }

    /// <summary>
    /// Unlike the list version, returns the bare template without angle brackets or separator, and
    /// does not trim, so " age" is unknown.
    /// </summary>
    public static string ConvertKeywordToSentence(string keyword)
    {
        if (keyword.Equals("sentence", StringComparison.OrdinalIgnoreCase))
        {
            return "[SENTENCE]";
        }

        if (_keywordToVariable.TryGetValue(keyword, out string? variable))
        {
            return variable;
        }
        else
        {
            throw new ArgumentException("Unknown keyword '" + keyword + "'");
        }
    }
}
