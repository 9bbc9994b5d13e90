/*
 * Template function giving the character length of its single string parameter. The integer form
 * returns the number, the string form returns its text, and the boolean form reports whether it is
 * above zero.
 */
using System.Collections.Generic;
using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "TextLen"
	// VariableExpressionType = ExpressionType.String
	internal class TextLen : IFunction
	{
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'TextLen()'";

		public ExpressionType ExpressionType
		{
			get { return ExpressionType.String; }
		}

		public bool CallBoolean(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters) > 0;
		}

		public int CallInteger(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters);
		}

		public bool CallOuter(FormatterContext context, List<IExpression> parameters)
		{
			int result = GetResult(context, parameters);
			// A zero length writes nothing and reports failure, so an empty value never puts "0"
			// into the output.
			if (result > 0)
				context.StringBuilder.Append(result);
			return result > 0;
		}

		public string CallString(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters).ToString();
		}

		static int GetResult(FormatterContext context, List<IExpression> parameters)
		{
			if (parameters.Count != 1)
				throw new ParserException(kMissingOrInvalid);

			// Length counts UTF-16 characters of the evaluated string.
			return FamilyHistorianParameters.GetString(context, parameters[0]).Length;
		}
	}
}
