/*
 * Turns citation and source records into display text by pairing template-driven formatters with
 * each record's parts. The constructor reads the sentence language, parser, dispatchers and app
 * contexts from the property file. It builds the citation and source formatters only when
 * citations are shown; otherwise they and the citation strategy stay null until
 * SetCitationTemplate or SetSourceTemplate assign them. Each format call loads the record's
 * default and repository parts into its formatter's dispatcher, sets the app context on the
 * source's own formatter, renders the template, and then runs the text handler. FormatCitation
 * records every non-empty result in SourceReferences, so that property must be assigned before
 * citations are formatted.
 */
using System.Text;

using CalnoVia.FamilyHistorian;
using CalnoVia.Genealogy;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.RootsMagic;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;

using GedSite.Variables;

namespace GedSite;

internal sealed class SourceTemplates
{
    private const int kStringBuilderSize = 512;
    /// <summary>
    /// Part group name for repository parts. SetParts writes this group on every call, setting it
    /// to null when there is no repository, so a previous record's repository parts are not reused
    /// for the next one.
    /// </summary>
    private const string kRepositoryPartGroup = "Repository";
    private readonly OutputContext _oc;
    private readonly Parser _parser;
    private readonly IPunctuationHandler _punctuationHandler;
    /// <summary>
    /// _sourceDispatcher is handed to every formatter built by GetFormatter. _textDispatcher drives
    /// the text handler pass that runs after template expansion.
    /// </summary>
    private readonly IVariableDispatcher _sourceDispatcher;
    private readonly IVariableDispatcher _textDispatcher;
    private readonly ITextHandler _textHandler;
    /// <summary>
    /// Both contexts take the same add-source-note and add-source-text settings and differ only in
    /// their SourceContext value.
    /// </summary>
    private readonly SourceFormatterContext _citationContext;
    private readonly SourceFormatterContext _sourceContext;
    /// <summary>
    /// Template variant used by FormatSource. It is always Source unless the database comes from
    /// TMG Project and its setting picks another variant.
    /// </summary>
    private readonly PartsFormatType _sourceFormatType;
    /// <summary>
    /// Citation strategy chosen from "sources.citation-template". It remains null for any value
    /// other than "f", "s" or "f-s", and when citations are not shown.
    /// </summary>
    private FormatWithCitation formatWithCitation;
    private FormatSourceWithTemplate citationFormatter;
    private FormatSourceWithTemplate sourceFormatter;
    private SourceReferences _sourceReferences;

    #region Initialization
    public SourceTemplates(OutputContext outputContext)
    {
        _oc = outputContext;
        PropertiesContext pc = outputContext.PropertiesContext;
        PropertyFile appFile = pc.File;

        string language = appFile.GetValueString("language.sentence-language");
        _punctuationHandler = PunctuationHandlerFactory.GetHandler(language);

        _parser = ParserFactory.GetParser(appFile, ParserContext.Source, "GedSite");
        _sourceDispatcher = ParserFactory.GetDispatcher(outputContext, ParserContext.Source, "GedSite", Database.SourceApplication);
        _textDispatcher = ParserFactory.GetDispatcher(outputContext, ParserContext.Source, Database.SourceApplication);
        _textHandler = _textDispatcher.TextHandler;

        _citationContext = new SourceFormatterContext(SourceContext.Citation, appFile.GetValueString("sources.add-source-note"), appFile.GetValueString("sources.add-source-text"));
        _sourceContext = new SourceFormatterContext(SourceContext.Source, appFile.GetValueString("sources.add-source-note"), appFile.GetValueString("sources.add-source-text"));

        // When citations are hidden, neither formatter is created here, so the Format methods
        // depend on the Set*Template methods being called first.
        if (outputContext.ShowCitations)
        {
            InitializeCitationFormatter(pc);
            InitializeSourceFormatter(pc);
        }
        _sourceFormatType = PartsFormatType.Source;
        // Maps the TMG setting to a variant: "short" gives ShortSource, "bibliography" gives
        // FullSource, and anything else, including an empty value, falls back to Source.
        if (Database.SourceApplication == "TMG Project")
        {
            string tmgSourceTemplate = appFile.GetValueString("tmg.source-template");
            _sourceFormatType = tmgSourceTemplate switch
            {
                "short" => PartsFormatType.ShortSource,
                "bibliography" => PartsFormatType.FullSource,
                _ => PartsFormatType.Source,
            };
        }
    }

    public SourceReferences SourceReferences
    {
        get
        {
            return _sourceReferences;
        }
        set
        {
            _sourceReferences = value;
        }
    }

    private void InitializeCitationFormatter(PropertiesContext propertiesContext)
    {
        citationFormatter = GetFormatter(propertiesContext, "sources.t-c-f", "sources.t-c-s", "Default Citation Templates");
        string citationTemplate = propertiesContext.File.GetValueString("sources.citation-template");

        switch (citationTemplate)
        {
            case "f":
                formatWithCitation = FormatFull;
                break;
            case "s":
                formatWithCitation = FormatShort;
                break;
            case "f-s":
                formatWithCitation = FormatFullThenShort;
                break;
            default:
                break;
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Applies three steps in a fixed order: double angle brackets are replaced first, then URLs
    /// are linkified according to LinkifyUrl, then email addresses are replaced.
    /// </summary>
    public static string PrepareText(OutputContext outputContext, string text)
    {
        text = text.ReplaceDoubleAngles();
        text = ReplaceUrl.ReplaceUrls(text, outputContext.LinkifyUrl);
        text = EmailReplace.ReplaceEmails(text);
        return text;
    }

    /// <summary>
    /// Delegates to the strategy picked at setup. Only a non-empty result is added to
    /// SourceReferences, so a citation that renders to nothing is not counted as referenced.
    /// </summary>
    internal string FormatCitation(CitationReferences citationReferences, Citation citation)
    {
        string text = formatWithCitation(citationReferences, citation);
        if (!string.IsNullOrEmpty(text))
        {
            SourceReferences.AddReference(citation);
        }
        return text;
    }

    /// <summary>
    /// Always renders the full form first. Example: the first citation of source S returns the full
    /// text. A later citation of S with different text returns the short form because S was already
    /// seen. A citation whose full text matches one already referenced for S returns that full text
    /// again.
    /// </summary>
    private string FormatFullThenShort(CitationReferences citationReferences, Citation citation)
    {
        string citationAnsi = FormatFull(citationReferences, citation);
        if (citation.Source != null && citationReferences.ContainsReference(citation.Source.ID, citationAnsi))
        {
            return citationAnsi;
        }

        bool hadSource = false;
        if (citation.Source != null)
        {
            // See if the source has been displayed before.
            hadSource = citationReferences.ContainsSource(citation.Source.ID);
        }
        if (hadSource)
        {
            return FormatShort(citationReferences, citation);
        }

        return citationAnsi;
    }

    /// <summary>
    /// Loads the parts and app context, then renders with the Source variant. The result passes
    /// through the text handler and then PrepareText. The builder goes back to the pool in the
    /// finally block, after its contents have been copied into a string.
    /// </summary>
    private string FormatFull(CitationReferences citationReferences, Citation citation)
    {
        StringBuilder sb = StringBuilderPool.Get();
        try
        {
            SetParts(citation);
            SetAppContext(citation, _citationContext);
            citation.FormatCustom(sb, citationFormatter, PartsFormatType.Source);
            string text = sb.ToString();
            text = _textHandler.Format(_textDispatcher, text);
            return PrepareText(_oc, text);
        }
        finally
        {
            StringBuilderPool.Return(sb);
        }
    }

    /// <summary>
    /// The context is set on the source's own formatter dispatcher, not on citationFormatter. This
    /// does nothing when the citation has no source or when the source's formatter is not a
    /// FormatSourceWithTemplate.
    /// </summary>
    private static void SetAppContext(Citation citation, SourceFormatterContext context)
    {
        if (citation.Source != null)
        {
            SetAppContext(citation.Source, context);
        }
    }

    private static void SetAppContext(Source source, SourceFormatterContext context)
    {
        FormatSourceWithTemplate sourceFormatter = source.Formatter as FormatSourceWithTemplate;
        sourceFormatter?.Dispatcher.SetAppContext(context);
    }

    /// <summary>
    /// Same pipeline as FormatFull, except that it renders with the ShortSource variant.
    /// </summary>
    private string FormatShort(CitationReferences citationReferences, Citation citation)
    {
        StringBuilder sb = StringBuilderPool.Get();
        try
        {
            SetParts(citation);
            SetAppContext(citation, _citationContext);
            citation.FormatCustom(sb, citationFormatter, PartsFormatType.ShortSource);
            string text = sb.ToString();
            text = _textHandler.Format(_textDispatcher, text);
            return PrepareText(_oc, text);
        }
        finally
        {
            StringBuilderPool.Return(sb);
        }
    }

    /// <summary>
    /// Reads the full and short source templates from the property keys given here.
    /// </summary>
    private void InitializeSourceFormatter(PropertiesContext propertiesContext)
    {
        sourceFormatter = GetFormatter(propertiesContext, "sources.t-s-f", "sources.t-s-s", "Default Source Template");
    }

    /// <summary>
    /// Appends the formatted source to the caller's builder through the text handler. Unlike the
    /// citation path, PrepareText is not applied. The source's parts must be loaded before
    /// FormatCustom runs.
    /// </summary>
    public void FormatSource(Source source, StringBuilder sb)
    {
        SetParts(source);
        SetAppContext(source, _sourceContext);
        StringBuilder sourceText = StringBuilderPool.Get();
        try
        {
            source.FormatCustom(sourceText, sourceFormatter, _sourceFormatType);
            _textHandler.Format(_textDispatcher, sb, sourceText);
        }
        finally
        {
            StringBuilderPool.Return(sourceText);
        }
    }
    #endregion

    #region Helper Methods
    private FormatSourceWithTemplate GetFormatter(PropertiesContext propertiesContext, string keyFull, string keyShort, string name)
    {
        string fullTemplate = propertiesContext.File.GetValueString(keyFull);
        string shortTemplate = propertiesContext.File.GetValueString(keyShort);
        return GetFormatter(fullTemplate, shortTemplate, name);
    }

    /// <summary>
    /// A non-empty full template is wrapped as "&lt;[FullFootnote]|...&gt;"; for example "[Title]"
    /// becomes "&lt;[FullFootnote]|[Title]&gt;". An empty template is passed through unwrapped.
    /// Every formatter shares _parser, _sourceDispatcher and the punctuation handler.
    /// </summary>
    private FormatSourceWithTemplate GetFormatter(string fullTemplate, string shortTemplate, string name)
    {
        if (!string.IsNullOrEmpty(fullTemplate))
        {
            fullTemplate = "<[FullFootnote]|" + fullTemplate + ">";
        }
        return new FormatSourceWithTemplate(_parser, _sourceDispatcher, null, fullTemplate, shortTemplate, string.Empty, name)
        {
            PunctuationHandler = _punctuationHandler
        };
    }

    /// <summary>
    /// Citation data is wrapped in CitationParts as the "default" group, while the repository group
    /// comes from the citation's repository.
    /// </summary>
    private void SetParts(Citation citation)
    {
        CitationParts citationParts = new(citation);
        citationFormatter.Dispatcher.SetParts("default", citationParts);

        if (citation.Repository != null)
        {
            citationFormatter.Dispatcher.SetParts(kRepositoryPartGroup, citation.Repository.Parts);
        }
        else
        {
            citationFormatter.Dispatcher.SetParts(kRepositoryPartGroup, null);
        }
    }

    /// <summary>
    /// Uses the source's own Parts as the "default" group.
    /// </summary>
    private void SetParts(Source source)
    {
        sourceFormatter.Dispatcher.SetParts("default", source.Parts);

        if (source.Repository != null)
        {
            sourceFormatter.Dispatcher.SetParts(kRepositoryPartGroup, source.Repository.Parts);
        }
        else
        {
            sourceFormatter.Dispatcher.SetParts(kRepositoryPartGroup, null);
        }
    }
    #endregion

    #region Factory Methods
    /// <summary>
    /// Returns a maker for Family Historian or RootsMagic, each given a parser built for that
    /// application name and the date formatter context. Any other application name returns null.
    /// </summary>
    public static ISourceTemplateMaker GetSourceTemplateMaker(PropertiesContext pc, string sourceApplication)
    {
        switch (sourceApplication)
        {
            case "Family Historian":
                return new CalnoVia.FamilyHistorian.SourceTemplateMaker(ParserFactory.GetParser(pc.File, ParserContext.Source, sourceApplication), OutputContext.GetDateFormatterContext(pc));
            case "RootsMagic":
                return new CalnoVia.RootsMagic.SourceTemplateMaker(ParserFactory.GetParser(pc.File, ParserContext.Source, sourceApplication), OutputContext.GetDateFormatterContext(pc));
            default:
                return null;
        }
    }

    internal void SetSourceTemplate(string template, string name)
    {
        // The replacement formatter has no short template.
        sourceFormatter = GetFormatter(template, string.Empty, name);
    }

    /// <summary>
    /// The same template serves as both the full and the short template. Forcing FormatFull means
    /// every citation is rendered in full from then on.
    /// </summary>
    internal void SetCitationTemplate(string fullTemplate, string name)
    {
        citationFormatter = GetFormatter(fullTemplate, fullTemplate, name);
        formatWithCitation = FormatFull;
    }
    #endregion

    private delegate string FormatWithCitation(CitationReferences citationReferences, Citation citation);
}
