/*
 * Template function that maps a person's raw gender value to display text. "M" selects the male
 * expression, "F" the female one, and anything else the unknown one. Up to four parameters are
 * accepted: a data reference, then male, female and unknown texts, which default to "male",
 * "female" and the male text. The data reference and the three text expressions are captured on
 * the first call and kept in fields. Outer calls write to the context's builder only when the
 * chosen text is non-empty.
 */
using System.Collections.Generic;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableExpression.Expressions;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "Sex"
	// VariableExpressionType = ExpressionType.String
	class Sex : IFunction
	{
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'Sex()'";

		readonly IAdapter _adaptor;
		Identifier _dataRef;
		IExpression _male;
		IExpression _female;
		IExpression _unknown;

		public Sex(IAdapter adaptor)
		{
			_adaptor = adaptor;
		}

		public ExpressionType ExpressionType
		{
			get { return ExpressionType.String; }
		}

		public bool CallBoolean(FormatterContext context, List<IExpression> parameters)
		{
			throw new UnsupportedException(kMissingOrInvalid);
		}

		public int CallInteger(FormatterContext context, List<IExpression> parameters)
		{
			throw new UnsupportedException(kMissingOrInvalid);
		}

		public bool CallOuter(FormatterContext context, List<IExpression> parameters)
		{
			string value = GetResult(context, parameters);
			bool result = !value.IsNullOrEmpty();
			if (result)
				context.StringBuilder.Append(value);
			return result;
		}

		public string CallString(FormatterContext context, List<IExpression> parameters)
		{
			return GetResult(context, parameters);
		}

		string GetResult(FormatterContext context, List<IExpression> parameters)
		{
			// More than four parameters is rejected on every call, before the cached fields are
			// consulted.
			if (parameters.Count > 4)
				throw new ParserException(kMissingOrInvalid);

			// _dataRef acts as the initialised flag. Once it is set, the expressions passed to
			// later calls are ignored apart from the count check above.
			if (_dataRef == null)
				InitializeParameters(context, parameters);

			var sex = FamilyHistorianParameters.GetString(context, _dataRef);
			string result;
			// The comparison is exact and case-sensitive, so "m" or an empty value falls to the
			// default branch.
			switch (sex)
			{
			case "M":
				result = FamilyHistorianParameters.GetString(context, _male);
				break;
			case "F":
				result = FamilyHistorianParameters.GetString(context, _female);
				break;
			default:
				result = FamilyHistorianParameters.GetString(context, _unknown);
				break;
			}

			return result;
		}

		void InitializeParameters(FormatterContext context, List<IExpression> parameters)
		{
			if (parameters.Count > 0)
			{
				var identifier = parameters[0].GetIdentifierName(context);
				// Appends the suffix only when it is missing, so a reference named "X" becomes
				// "X:GENDER:RAW". With no parameters, the fixed "S:GENDER:RAW" reference is read
				// instead.
				if (!identifier.EndsWith(":GENDER:RAW"))
					identifier += ":GENDER:RAW";
				_dataRef = new Identifier(_adaptor, identifier);
			}
			else
			{
				_dataRef = new Identifier(_adaptor, "S:GENDER:RAW");
			}
			if (parameters.Count > 1)
				_male = parameters[1];
			else
				_male = new StringValue("male");
			if (parameters.Count > 2)
				_female = parameters[2];
			else
				_female = new StringValue("female");
			// Without a fourth parameter, an unrecognised or missing gender reuses the male text.
			if (parameters.Count > 3)
				_unknown = parameters[3];
			else
				_unknown = _male;
		}
	}
}
