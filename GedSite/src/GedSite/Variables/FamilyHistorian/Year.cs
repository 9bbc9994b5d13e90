/*
 * Template function that returns the year of a referenced date as an integer, or zero when the
 * value is missing or not a number. The single parameter names the data, and its reference is
 * extended with a year suffix and cached on the first call. Boolean calls test for a non-zero
 * year, while string and outer calls format the integer with "D".
 */
using System.Collections.Generic;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableExpression.Expressions;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "Year"
	// VariableExpressionType = ExpressionType.Integer
	class Year : IFunction
	{
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'Year()'";

		readonly IAdapter _adaptor;
		Identifier _dataRef;

		public ExpressionType ExpressionType
		{ get { return ExpressionType.Integer; } }

		public Year(IAdapter adaptor)
		{
			_adaptor = adaptor;
		}

		public bool CallBoolean(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters) != 0;
		}

		public int CallInteger(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters);
		}

		public bool CallOuter(FormatterContext context, List<IExpression> parameters)
		{
			// "D" never produces empty text, so a zero year is still written as "0" and reported
			// as success.
			string text = GetResult(context, parameters).ToString("D");
			bool result = !text.IsNullOrEmpty();
			if (result)
				context.StringBuilder.Append(text);
			return result;
		}

		public string CallString(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters).ToString("D");
		}

		int GetResult(FormatterContext context, List<IExpression> parameters)
		{
			// Exactly one parameter is required, and the count is checked on every call.
			if (parameters.Count != 1)
				throw new ParserException(kMissingOrInvalid);

			if (_dataRef == null)
				InitializeParameters(context, parameters);

			int year;
			// If TryParse fails, for example on an empty value, the result is 0 instead of an
			// exception.
			bool success = int.TryParse(FamilyHistorianParameters.GetString(context, _dataRef), out year);
			return success ? year : 0;
		}

		void InitializeParameters(FormatterContext context, List<IExpression> parameters)
		{
			if (parameters.Count > 0)
			{
				var identifier = parameters[0].GetIdentifierName(context);
				// Names already ending in ":Y" are kept as they are; any other name gains ":Y:NP",
				// so "X" becomes "X:Y:NP".
				if (!identifier.EndsWith(":Y"))
					identifier += ":Y:NP";
				_dataRef = new Identifier(_adaptor, identifier);
			}
			else
			{
				_dataRef = new Identifier(_adaptor, "Y:NP");
			}
		}
	}

}
