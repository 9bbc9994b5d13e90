/*
 * Lists eight parser contexts; Default comes first, so it is the enum's zero value and the value
 * of default(ParserContext).
 */
namespace GedSite.Variables;

enum ParserContext
{
    Default,
    GlobalSentence,
    LocalSentence,
    TestSentence,
    InputText,
    TagText,
    Source,
    Citation,
}
