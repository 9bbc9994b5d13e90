using CalnoVia.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// Parser for sentence templates written for TMG projects: the GedSite syntax, with TMG's person
/// variables ([P], [PO], [W], …) turned into GedSite name variables.
/// </summary>
internal sealed class TmgParser : Parser
{
    /// <summary>
    /// TMG person variables and the GedSite selector each stands for.
    /// </summary>
    private static readonly Dictionary<string, string> s_personVariables = new(StringComparer.OrdinalIgnoreCase)
    {
        { "P", "P" },
        { "P1", "P1" },
        { "P2", "P2" },
        { "PO", "PO" },
        { "PO1", "PO1" },
        { "S", "S" },
        { "W", "S" },
        { "WO", "WO" },
    };

    /// <summary>
    /// Turns a TMG person variable (with any options, e.g. "P:Given") into GedSite variable text
    /// ("P:N:Given"); false for any other variable.
    /// </summary>
    public static bool TryConvertVariable(string tmgVariable, out string gedsiteVariable)
    {
        var cp = new CodeAndParameters(tmgVariable);
        if (s_personVariables.TryGetValue(cp.Code, out string selector))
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
            if (token.TokenType == TokenType.Word && TryConvertVariable(token.Text, out string variable))
                token.Text = variable;
        }
    }
}
