using System.Text.RegularExpressions;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// Parser for sentence templates written for TMG projects: the GedSite syntax, with TMG's person
/// variables ([P], [PO], [W], …) turned into GedSite name variables, [L] into the place with its
/// preposition, [M1]…[M9] into the memo's parts, and the period TMG adds at the end of a sentence.
/// </summary>
internal sealed class TmgParser : Parser
{
    /// <summary>
    /// TMG person variables and the GedSite selector each stands for: [P] is the current principal
    /// and [PO] the other one.
    /// </summary>
    private static readonly Dictionary<string, string> _personVariables = new(StringComparer.OrdinalIgnoreCase)
    {
        { "P", "C" },
        { "P1", "P1" },
        { "P2", "P2" },
        { "PO", "CO" },
        { "PO1", "PO1" },
        { "S", "S" },
        { "W", "S" },
        { "WO", "WO" },
    };

    /// <summary>
    /// A TMG memo part, [M1] to [M9].
    /// </summary>
    private static readonly Regex _memoPart = new(@"^M[1-9]$", RegexOptions.IgnoreCase);

    /// <summary>
    /// Turns a TMG person variable (with any options, e.g. "P:Given") into GedSite variable text
    /// ("P:N:Given"); false for any other variable.
    /// </summary>
    public static bool TryConvertVariable(string tmgVariable, out string gedsiteVariable)
    {
        var cp = new CodeAndParameters(tmgVariable);
        if (_personVariables.TryGetValue(cp.Code, out string selector))
        {
            gedsiteVariable = $"{selector}:N{cp.Parameters.Wrap(":")}";
            return true;
        }

        gedsiteVariable = tmgVariable;
        return false;
    }

    protected override void AdjustTokens()
    {
        foreach (var token in tokens)
        {
            if (token.TokenType != TokenType.Word)
                continue;
            if (TryConvertVariable(token.Text, out string variable))
                token.Text = variable;
            else if (token.Text.EqualsIgnoreCase("L"))
                token.Text = "L:IN";
            else if (_memoPart.IsMatch(token.Text))
                token.Text = "M:" + token.Text;
        }
    }

    /// <summary>
    /// Ends the sentence with the end punctuation, as TMG does, unless the template has it.
    /// </summary>
    protected override void AdjustItems()
    {
        if (!items.Any(i => i is EmitVariable v && v.VariableText.EqualsIgnoreCase(Constants.kEndPunctuationKeyword)))
            items.Insert(items.Count - 1, new EmitVariable(Constants.kEndPunctuationKeyword));
    }
}
