using CalnoVia.Genealogy;

namespace GedSite.Variables;

/// <summary>
/// The state the sentence handlers share: the output context, the tag being written, the person
/// named last and the flags a sentence sets.
/// </summary>
internal sealed class VariableContext
{
    private Tag _tag;

    public VariableContext(OutputContext outputContext)
    {
        OutputContext = outputContext;
    }

    public OutputContext OutputContext { get; }

    public PropertiesContext PropertiesContext => OutputContext.PropertiesContext;

    /// <summary>
    /// The tag whose sentence is written; setting it clears <see cref="TagSuppressed"/>.
    /// </summary>
    public Tag Tag
    {
        get => _tag;
        set
        {
            _tag = value;
            TagSuppressed = false;
        }
    }

    /// <summary>
    /// The person named last in the sentence (null at its start); pronouns refer to it.
    /// </summary>
    public Person LastNamed { get; set; }

    /// <summary>
    /// The sentence continues the one before: it gets no end punctuation of its own.
    /// </summary>
    public bool IsContinued { get; set; }

    /// <summary>
    /// The sentence asked that its tag not be shown.
    /// </summary>
    public bool TagSuppressed { get; set; }

    /// <summary>
    /// Depth of the HTML nesting on the person page being written.
    /// </summary>
    public int HtmlDepth { get; set; }
}
