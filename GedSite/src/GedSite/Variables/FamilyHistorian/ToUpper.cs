/*
 * Template function that returns its single string parameter in upper case, using the current
 * culture's rules. Boolean calls test for non-empty output, outer calls append only non-empty
 * output, and integer calls always throw.
 */
using System.Collections.Generic;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "ToUpper"
	// VariableExpressionType = ExpressionType.String
	internal class ToUpper : IFunction
	{
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'ToUpper()'";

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
			string result = GetResult(context, parameters);
			bool success = !result.IsNullOrEmpty();
			if (success)
				context.StringBuilder.Append(result);
			return success;
		}

		public string CallString(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters);
		}

		static string GetResult(FormatterContext context, List<IExpression> parameters)
		{
			if (parameters.Count != 1)
				throw new ParserException(kMissingOrInvalid);

			// The upper-casing is redone on every call; nothing is cached between calls.
			return FamilyHistorianParameters.GetString(context, parameters[0]).ToUpper();
		}
	}
}
