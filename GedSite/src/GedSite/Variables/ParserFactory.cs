using CalnoVia.VariableFormatter;

namespace GedSite.Variables;

/// <summary>
/// Gives the parser and the dispatcher for the templates of a source application ("Family
/// Historian", "TMG Project", "RootsMagic", …, and "GedSite" for templates in GedSite syntax) in a
/// parser context.
/// </summary>
internal static class ParserFactory
{
    private const string kFamilyHistorian = "Family Historian";
    private const string kTmgProject = "TMG Project";

    /// <summary>
    /// The parser; null for local sentences when the settings do not use them.
    /// </summary>
    public static Parser GetParser(PropertyFile file, ParserContext parserContext, string sourceApplication)
    {
        bool addNoteTokens = false;
        switch (parserContext)
        {
            case ParserContext.LocalSentence:
                if (!file.GetValueBoolean("database.use-local-sentence"))
                    return null;
                addNoteTokens = file.GetValueBoolean("notes.add-note-to-local-sentence");
                break;
            case ParserContext.GlobalSentence:
                addNoteTokens = file.GetValueBoolean("notes.add-note-to-global-sentence");
                break;
        }

        return sourceApplication switch
        {
            kFamilyHistorian => new FamilyHistorianParser(addNoteTokens)
            {
                IsSourceTemplate = parserContext is ParserContext.Source or ParserContext.Citation,
            },
            kTmgProject => new TmgParser(),
            _ => new Parser(),
        };
    }

    public static IVariableDispatcher GetDispatcher(OutputContext outputContext, ParserContext parserContext, string sourceApplication)
    {
        return GetDispatcher(outputContext, parserContext, sourceApplication, sourceApplication);
    }

    /// <summary>
    /// A dispatcher with the sentence and text-code handlers; for sources and citations, unknown
    /// variables are the parts of the source or citation.
    /// </summary>
    public static IVariableDispatcher GetDispatcher(OutputContext outputContext, ParserContext parserContext, string templateApplication, string sourceApplication)
    {
        var dispatcher = new VariableDispatcher(outputContext)
        {
            UsePartHandler = parserContext is ParserContext.Source or ParserContext.Citation,
        };
        dispatcher.RegisterTagSentenceHandlers(nameof(outputContext));
        dispatcher.RegisterOtherHandlers(nameof(outputContext));
        return dispatcher;
    }

    /// <summary>
    /// The variable that starts a template continuing the sentence before.
    /// </summary>
    public static string GetContinuationVariable(string sourceApplication)
    {
        return Constants.kContinuationVariable;
    }
}
