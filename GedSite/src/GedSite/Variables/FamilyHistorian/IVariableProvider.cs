/*
 * Declares a contract with a variable name and a void method that takes a formatter context and a
 * list of parameter expressions.
 */
using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;
using System.Collections.Generic;

namespace GedSite.Variables.FamilyHistorian;

interface IVariableProvider
{
    string VariableName { get; }

    void ResolveDataReference(FormatterContext context, List<IExpression> parameters);
}
