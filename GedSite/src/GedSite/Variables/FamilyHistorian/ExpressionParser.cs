/*
 * Extends the shared expression parser with the source application's function names, which it maps
 * to function objects when an expression names them.
 */
using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	/// <summary>
	/// Expression parser with the source application's functions.
	/// </summary>
	internal sealed class ExpressionParser : CalnoVia.VariableExpression.Parser
	{
		public ExpressionParser(IAdapter adapter) : base(adapter)
		{
		}

		protected override IFunction CreateFunction(string name)
		{
			// Names match in any case, so "TextIf" and "TEXTIF" both give TextIf; an unknown name
			// throws.
			return name.ToLowerInvariant() switch
			{
				"sex" => new Sex(Adapter),
				"text" => new Text(),
				"textif" => new TextIf(),
				"textlen" => new TextLen(),
				"textpart" => new TextPart(),
				"tolower" => new ToLower(),
				"toupper" => new ToUpper(),
				"witness" => new Witness(Adapter),
				"year" => new Year(Adapter),
				_ => throw new UnsupportedException($"function '{name}'"),
			};
		}
	}
}
