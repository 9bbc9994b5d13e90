namespace CalnoVia.VariableFormatter;

/// <summary>
/// How a variable of another application's template maps to this program's variable text.
/// </summary>
public class VariableMapInfo
{
    private const string kNameOptionVariable = "NAME";

    /// <summary>
    /// Options are looked up in the option map under the input name, or under "NAME" for a
    /// person variable.
    /// </summary>
    public VariableMapInfo(string inputVariable, string outputText, bool isPersonVariable)
        : this(inputVariable, isPersonVariable ? kNameOptionVariable : inputVariable, outputText, null, isPersonVariable)
    {
    }

    public VariableMapInfo(string inputVariable, string optionMapVariable, string outputText, string inputOptions, bool isPersonVariable)
    {
        InputVariable = inputVariable;
        OptionMapVariable = optionMapVariable;
        OutputText = outputText;
        InputOptions = inputOptions;
        IsPersonVariable = isPersonVariable;
    }

    public string InputVariable { get; }

    /// <summary>
    /// The variable part of the option map's keys ("NAME" in "NAME:GIVEN").
    /// </summary>
    public string OptionMapVariable { get; }

    public string OutputText { get; }

    /// <summary>
    /// Options that replace those written after the variable; null when there are none.
    /// </summary>
    public string InputOptions { get; set; }

    public bool IsPersonVariable { get; }
}
