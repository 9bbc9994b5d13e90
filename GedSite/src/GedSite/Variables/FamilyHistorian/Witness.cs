/*
 * Template function and variable provider that builds a data reference from a role name and an
 * optional index, then reads that reference as a string. The reference is built once, either by
 * ResolveDataReference or on the first evaluation, and is reused afterwards. VariableName exposes
 * the reference's name and so depends on that step having run. Only string and outer calls are
 * supported.
 */
using System.Collections.Generic;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableExpression.Expressions;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "Witness"
	// VariableExpressionType = ExpressionType.String
	class Witness : IFunction, IVariableProvider
	{
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'Witness()'";

		readonly IAdapter _adaptor;
		Identifier _dataRef;

		public Witness(IAdapter adaptor)
		{
			_adaptor = adaptor;
		}

		public ExpressionType ExpressionType
		{ get { return ExpressionType.String; } }

		/// <summary>
		/// Valid only after ResolveDataReference or an evaluation call has set _dataRef.
		/// </summary>
		public string VariableName { get { return _dataRef.Name; } }

		public void ResolveDataReference(FormatterContext context, List<IExpression> parameters)
		{
			// Calling this more than once has no further effect, and neither do the parameters of
			// later calls.
			if (_dataRef == null)
				InitializeParameters(context, parameters);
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

		string GetResult(FormatterContext context, List<IExpression> parameters)
		{
			if (_dataRef == null)
				InitializeParameters(context, parameters);
			return FamilyHistorianParameters.GetString(context, _dataRef);
		}

		void InitializeParameters(FormatterContext context, List<IExpression> parameters)
		{
			// The parameter count is checked only here, so it is validated just once per instance.
			if ((parameters.Count < 2) || (parameters.Count > 3))
				throw new ParserException(kMissingOrInvalid);

			// The role name is taken from the second parameter's string value.
			string dataRef = FamilyHistorianParameters.GetString(context, parameters[1]);
			int index = 1;
			if (parameters.Count > 2)
			{
				index = FamilyHistorianParameters.GetInteger(context, parameters[2]);
				// Negative indexes are rejected; 0 and 1 both leave the name without a suffix.
				if (index < 0)
					throw new ParserException(kMissingOrInvalid);
			}
			// Example: role "X" with index 2 gives the reference "R:X:2".
			if (index > 1)
				dataRef = dataRef + ":" + index;
			_dataRef = new Identifier(_adaptor, "R:" + dataRef);
		}
	}
}
