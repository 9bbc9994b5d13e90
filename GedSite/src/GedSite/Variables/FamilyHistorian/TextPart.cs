/*
 * Template function that splits a comma-separated string and returns a slice of its parts.
 * Parameter two is a 1-based start position, with negative values counting from the end. Parameter
 * three is the number of parts (default 1, with zero meaning all), and parameter four is one of
 * the keywords STD, REV, TIDY or TIDY_REV. Selected parts are trimmed and joined with ", ". REV
 * variants walk the slice backwards, and TIDY variants drop empty parts. The count and keyword
 * expressions are cached on the first call.
 */
using System.Collections.Generic;
using System.Text;
using CalnoVia.Text;
using CalnoVia.VariableExpression;
using CalnoVia.VariableExpression.Expressions;
using CalnoVia.VariableFormatter;

namespace GedSite.Variables.FamilyHistorian
{
	// VariableName = "TextPart"
	// VariableExpressionType = ExpressionType.String
	internal class TextPart : IFunction
	{
		const string kKeywordStd = "STD";
		const string kKeywordRev = "REV";
		const string kKeywordTidy = "TIDY";
		const string kKeywordTidyRev = "TIDY_REV";
		const string kMissingOrInvalid = "Missing or Invalid parameters for 'TextPart()'";

		IExpression _count;
		IExpression _keyword;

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
			// Two to four parameters are required; other counts throw before any evaluation.
			if ((parameters.Count < 2) || (parameters.Count > 4))
				throw new ParserException(kMissingOrInvalid);

			// _count marks initialisation, so the count and keyword expressions from the first
			// call stay in use afterwards.
			if (_count == null)
				InitializeParameters(parameters);

			string value = FamilyHistorianParameters.GetString(context, parameters[0]);
			// Null or empty input is returned as is, before the offset and count are evaluated.
			if (value.IsNullOrEmpty())
				return value;
			int offset = FamilyHistorianParameters.GetInteger(context, parameters[1]);
			int count = FamilyHistorianParameters.GetInteger(context, _count);
			string keyword = FamilyHistorianParameters.GetString(context, _keyword);

			string[] parts = value.Split(',');
			// With one part, every keyword path returns the same trimmed part, so forcing STD also
			// skips the keyword check below.
			if (count == 1)
				keyword = kKeywordStd;
			if (offset < 0) // From end of array
			{
				// Maps -1 to the last position, -2 to the one before it, and so on.
				offset = parts.Length + offset + 1;
				// With a negative offset, a count of zero means every part from the start up to
				// the resolved position.
				if (count == 0)
					count = offset;
				// Moves the start back so the slice ends at the resolved position. Example with 5
				// parts, offset -1 and count 2: the offset becomes 5, then 5 - 1 = 4, so positions
				// 4 and 5 are taken.
				if (count > 1)
					offset -= System.Math.Min(parts.Length, count) - 1;
			}
			else if (count == 0)
				count = parts.Length;

			// Positions that resolve to zero or below give an empty string. Example: with 3 parts,
			// an offset of -4 resolves to 0.
			if (offset <= 0)
				return string.Empty;
			offset--; // Adjust from 1-based to 0-based index

			// Keywords are matched case-insensitively after upper-casing; an unknown keyword
			// throws.
			switch (keyword.ToUpper())
			{
			case kKeywordStd:
				return GetPartsForward(parts, offset, count, false);
			case kKeywordTidy:
				return GetPartsForward(parts, offset, count, true);
			case kKeywordRev:
				return GetPartsReverse(parts, offset, count, false);
			case kKeywordTidyRev:
				return GetPartsReverse(parts, offset, count, true);
			default:
				throw new ParserException(kMissingOrInvalid);
			}
		}

		static string GetPartsForward(string[] parts, int offset, int count, bool tidy)
		{
			if (count == 1)
			{
				if (offset < parts.Length)
					return parts[offset].Trim();
				return string.Empty;
			}

			StringBuilder result = StringBuilderPool.Get();
			try
			{
				// Clamps the end index to the array, so a count past the end just takes the
				// remaining parts, and a start past the end yields an empty string.
				int advance = ((offset + count) < parts.Length) ? (offset + count) : parts.Length;
				if (tidy)
				{
					for (int index = offset; index < advance; index++)
					{
						string part = parts[index].Trim();
						if (part.IsNullOrEmpty())
							continue;
						if (result.Length > 0)
							result.Append(", ");
						result.Append(part);
					}
				}
				else
				{
					for (int index = offset; index < advance; index++)
					{
						string part = parts[index].Trim();
						// In the plain form an empty part still takes a slot, and the separator's
						// trailing space is removed. Example: "a,,b" read from position 1 with
						// count 3 gives "a,, b".
						if (index != offset)
							result.Append(", ");
						if (part.IsNullOrEmpty() && (result.Length > 0))
							result.Length = result.Length - 1;
						result.Append(part);
					}
				}

				return result.ToString();
			}
			finally
			{
				// The pooled builder goes back to the pool in finally, after ToString has produced
				// the result.
				StringBuilderPool.Return(result);
			}
		}

		static string GetPartsReverse(string[] parts, int offset, int count, bool tidy)
		{
			if (count == 1)
			{
				if (offset < parts.Length)
					return parts[offset].Trim();
				return string.Empty;
			}

			StringBuilder result = StringBuilderPool.Get();
			try
			{
				int advance = ((offset + count) < parts.Length) ? (offset + count) : parts.Length;
				if (tidy)
				{
					// Walks from the last selected index down to the start, so "a,b,c" with count
					// 3 gives "c, b, a".
					for (int index = advance - 1; index >= offset; index--)
					{
						string part = parts[index].Trim();
						if (part.IsNullOrEmpty())
							continue;
						if (result.Length > 0)
							result.Append(", ");
						result.Append(part);
					}
				}
				else
				{
					for (int index = advance - 1; index >= offset; index--)
					{
						string part = parts[index].Trim();
						// Here the separator depends on the builder's length rather than the
						// position. As a result, empty parts at the start of the reversed run add
						// no commas.
						if (result.Length > 0)
							result.Append(", ");
						if (part.IsNullOrEmpty() && (result.Length > 0))
							result.Length = result.Length - 1;
						result.Append(part);
					}
				}

				return result.ToString();
			}
			finally
			{
				StringBuilderPool.Return(result);
			}
		}


		void InitializeParameters(List<IExpression> parameters)
		{
			if (parameters.Count > 2)
				_count = parameters[2];
			else
				_count = new IntegerValue(1);
			if (parameters.Count > 3)
			{
				// A bare identifier as the fourth parameter is taken by its name, so the keyword
				// can be written unquoted. Any other expression is evaluated at call time.
				var id = parameters[3] as Identifier;
				if (id != null)
					_keyword = new StringValue(id.Name);
				else
					_keyword = parameters[3];
			}
			else
			{
				_keyword = new StringValue(kKeywordStd);
			}
		}
	}
}
