/*
 * Maps any code to the year part of the date tag, "T:D:Y", adding ":parameters" when they are
 * present; the code itself is ignored.
 */
using CalnoVia.VariableFormatter;

namespace GedSite.Variables
{
    internal class AliasHandlerTagYear : AliasHandler
    {
        public AliasHandlerTagYear(FormatterContext context, string parameters)
           : base(context, parameters)
        {
        }

        public override string GetAlias(string code, string parameters)
        {
            if (string.IsNullOrEmpty(parameters))
            {
                return "T:D:Y";
            }

            return $"T:D:Y:{parameters}";
        }
    }
}
