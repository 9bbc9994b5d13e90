using System.Text;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// The text handler for databases whose free text holds no embedded codes: text passes
/// unchanged.
/// </summary>
internal sealed class PassThroughTextHandler : ITextHandler
{
    public string Format(IVariableDispatcher dispatcher, string text)
    {
        return text;
    }

    public void Format(IVariableDispatcher dispatcher, StringBuilder output, StringBuilder input)
    {
        output.Append(input);
    }
}
