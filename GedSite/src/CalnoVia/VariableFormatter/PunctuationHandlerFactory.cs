namespace CalnoVia.VariableFormatter;

/// <summary>
/// Gives the punctuation handler for a sentence language ("language.sentence-language").
/// </summary>
public static class PunctuationHandlerFactory
{
    public static IPunctuationHandler GetHandler(string language)
    {
        return new PunctuationHandlerEnglish();
    }
}
