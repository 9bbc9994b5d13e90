/*
 * Rewrites a variable code into a property lookup alias. PARA and BR map to sentence-break
 * strings, any other code becomes the property key itself, and the parameters are ignored.
 */
using CalnoVia.VariableFormatter;

namespace GedSite.Variables
{
    internal class AliasHandlerProperty : AliasHandler
    {
        public AliasHandlerProperty(FormatterContext context, string parameters)
           : base(context, parameters)
        {
        }

        public override string GetAlias(string code, string parameters)
        {
            return code switch
            {
                "PARA" => "PROP:strings-sentences.new-paragraph",
                "BR" => "PROP:strings-sentences.break",
                _ => $"PROP:{code}",
            };
        }
    }
}
