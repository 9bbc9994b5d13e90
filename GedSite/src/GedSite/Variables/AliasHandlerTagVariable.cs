/*
 * Rewrites a variable code into a tag alias "T:code", adding ":parameters" only when parameters
 * are present.
 */
using CalnoVia.VariableFormatter;

namespace GedSite.Variables
{
    internal class AliasHandlerTagVariable : AliasHandler
    {
        public AliasHandlerTagVariable(FormatterContext context, string parameters)
           : base(context, parameters)
        {
        }

        public override string GetAlias(string code, string parameters)
        {
            if (!string.IsNullOrEmpty(parameters))
            {
                return $"T:{code}:{parameters}";
            }

            return $"T:{code}";
        }
    }
}
