using CalnoVia.VariableExpression;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	/// <summary>
	/// Reads function parameters the way the source application's functions take them: text is
	/// true when not empty, and text that is not a number counts as 0.
	/// </summary>
	internal static class FamilyHistorianParameters
	{
		public static string GetString(FormatterContext context, IExpression expression)
		{
			return expression?.EvaluateString(context) ?? string.Empty;
		}

		public static int GetInteger(FormatterContext context, IExpression expression)
		{
			if (expression is null)
				return 0;
			if (expression.ExpressionType == ExpressionType.Integer)
				return expression.EvaluateInteger(context);
			return int.TryParse(expression.EvaluateString(context), out int value) ? value : 0;
		}

		public static bool GetBoolean(FormatterContext context, IExpression expression)
		{
			if (expression is null)
				return false;
			return expression.ExpressionType switch
			{
				ExpressionType.Boolean => expression.EvaluateBoolean(context),
				ExpressionType.Integer => expression.EvaluateInteger(context) != 0,
				_ => expression.EvaluateString(context).Length > 0,
			};
		}
	}
}
