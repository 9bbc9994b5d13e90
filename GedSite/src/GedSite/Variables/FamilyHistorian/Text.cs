/*
 * Template function that returns its single parameter evaluated as a string. Boolean use tests the
 * result for non-empty text, outer use appends it only when non-empty, and integer use always
 * throws.
 */
using System.Collections.Generic;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "Text"
	// VariableExpressionType = ExpressionType.String
	internal class Text : IFunction
	{
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'Text()'";

		public ExpressionType ExpressionType
		{
			get { return ExpressionType.String; }
		}

		public bool CallBoolean(FormatterContext context, List<IExpression> parameters)
		{
			return !GetResult(context, parameters).IsNullOrEmpty();
		}

		public int CallInteger(FormatterContext context, List<IExpression> parameters)
		{
			throw new UnsupportedException(kMissingOrInvalid);
		}

		public bool CallOuter(FormatterContext context, List<IExpression> parameters)
		{
			string text = GetResult(context, parameters);
			bool result = !text.IsNullOrEmpty();
			if (result)
				context.StringBuilder.Append(text);
			return result;
		}

		public string CallString(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters);
		}

		static string GetResult(FormatterContext context, List<IExpression> parameters)
		{
			// Exactly one parameter is required; any other count raises a ParserException on every
			// call, before anything is evaluated.
			if (parameters.Count != 1)
				throw new ParserException(kMissingOrInvalid);
			return FamilyHistorianParameters.GetString(context, parameters[0]);
		}
	}
}
