using System.Diagnostics;
using System.Globalization;

namespace XBaseReader;

/// <summary>
/// Represents the decimal field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Decimal&gt;" />
[DebuggerDisplay("Decimal ({Value})")]
public sealed class XBaseFieldDecimal : XBaseField<decimal>
{
	private readonly int _decimalCount;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldDecimal"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	/// <param name="decimalCount">The number of digits following the decimal point in the field.</param>
	public XBaseFieldDecimal(string name, int length, int decimalCount) : base(name, length, -1)
	{
		_decimalCount = decimalCount;
	}

	/// <summary>
	/// Gets the number of digits following the decimal.
	/// </summary>
	public int DecimalCount => _decimalCount;

	/// <summary>
	/// Parses the data contained in the binary reader
	/// </summary>
	/// <param name="byteReader">The binary reader positioned where the data resides.</param>
	/// <exception cref="XBaseDataFormatException">
	/// Thrown when the field doesn't contain a valid number.
	/// </exception>
	public override void Read(IByteReader byteReader)
	{
		// The text is not trimmed; only a leading NUL gives an empty string, which reads as 0
		// here.
		string stringBuffer = byteReader.ReadString(Length);
		if (string.IsNullOrEmpty(stringBuffer))
		{
			Value = 0M;
			return;
		}
		// A fixed "." separator keeps parsing independent of the current culture.
		// NumberStyles.Float allows surrounding spaces, a sign and an exponent but no thousands
		// separators: "  123.45" gives 123.45. A field of only spaces does not parse and throws.
		if (Decimal.TryParse(stringBuffer, NumberStyles.Float, DecimalNumberFormat, out decimal result))
			Value = result;
		else
			throw new XBaseDataFormatException(Name, stringBuffer);
	}

	/// <summary>
	/// Uses DecimalCount digits: 123.4 with 2 renders as "123.40".
	/// </summary>
	public override string ToString()
	{
		return Value.ToString("F" + DecimalCount.ToString());
	}

	/// <summary>
	/// Apart from the separator, this is a new NumberFormatInfo, which keeps no link to the current
	/// culture.
	/// </summary>
	private static readonly NumberFormatInfo DecimalNumberFormat = new NumberFormatInfo() { NumberDecimalSeparator = "." };
}
