using CalnoVia.VariableExpression;

namespace GedSite.Variables.FamilyHistorian;

/// <summary>
/// Lexer for the function expressions of the source application's templates: data references
/// are mapped to this program's variable text as they are read.
/// </summary>
internal sealed class Lexer(IIdentifierResolver resolver) : CalnoVia.VariableExpression.Lexer
{
    protected override string ResolveIdentifier(string dataReference) => resolver.Resolve(dataReference);
}
