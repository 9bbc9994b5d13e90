using CalnoVia.VariableExpression;

namespace GedSite.Variables.FamilyHistorian
{
	/// <summary>
	/// Lexer for the function expressions of the source application's templates: data references
	/// are mapped to this program's variable text as they are read.
	/// </summary>
	internal sealed class Lexer : CalnoVia.VariableExpression.Lexer
	{
		private readonly IIdentifierResolver _resolver;

		public Lexer(IIdentifierResolver resolver)
		{
			_resolver = resolver;
		}

		protected override string ResolveIdentifier(string dataReference) => _resolver.Resolve(dataReference);
	}
}
