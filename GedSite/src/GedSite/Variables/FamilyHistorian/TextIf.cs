/*
 * Template function that chooses between two texts by a condition. The first parameter is
 * evaluated as a boolean, giving the second parameter when true and the optional third when false.
 * When there is no third parameter, the false result is an empty string. The false-branch
 * expression is cached on the first call, and the result feeds the string, boolean and outer
 * forms; integer calls throw.
 */
using System.Collections.Generic;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableExpression.Expressions;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "TextIf"
	// VariableExpressionType = ExpressionType.String
	internal class TextIf : IFunction
	{
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'TextIf()'";

		IExpression _textIfNo;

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

		string GetResult(FormatterContext context, List<IExpression> parameters)
		{
			// Two or three parameters are required, and the count is checked on every call.
			if ((parameters.Count < 2) || (parameters.Count > 3))
				throw new ParserException(kMissingOrInvalid);

			// _textIfNo doubles as the initialised flag, so the else-expression captured on the
			// first call stays in use for all later calls.
			if (_textIfNo == null)
				InitializeParameters(parameters);
			// Only the branch that is selected gets evaluated.
			if (FamilyHistorianParameters.GetBoolean(context, parameters[0]))
				return FamilyHistorianParameters.GetString(context, parameters[1]);
			return FamilyHistorianParameters.GetString(context, _textIfNo);
		}

		void InitializeParameters(List<IExpression> parameters)
		{
			if (parameters.Count > 2)
				_textIfNo = parameters[2];
			else
				_textIfNo = new StringValue(string.Empty);
		}
	}
}
