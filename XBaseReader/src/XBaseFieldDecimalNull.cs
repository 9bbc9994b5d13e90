using System.Diagnostics;
using System.Globalization;

namespace XBaseReader;

/// <summary>
/// Represents the decimal field type, when the value may be null.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Decimal?&gt;" />
[DebuggerDisplay("DecimalOrNull ({Value})")]
public sealed class XBaseFieldDecimalNull : XBaseField<decimal?>
{
	private readonly int _decimalCount;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldDecimalNull"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	/// <param name="decimalCount">The number of digits following the decimal point in the field.</param>
	public XBaseFieldDecimalNull(string name, int length, int decimalCount) : base(name, length, -1)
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
		// Only a leading NUL gives null; a field of only spaces does not parse and throws. The
		// class has no ToString override, so DecimalCount does not affect the text.
		string stringBuffer = byteReader.ReadString(Length);
		if (string.IsNullOrEmpty(stringBuffer))
		{
			Value = null;
			return;
		}
		// A fixed "." separator and NumberStyles.Float: "-0.50" gives -0.50, "1e2" gives 100.
		if (decimal.TryParse(stringBuffer, NumberStyles.Float, DecimalNumberFormat, out decimal result))
			Value = result;
		else
			throw new XBaseDataFormatException(Name, stringBuffer);
	}

	private static readonly NumberFormatInfo DecimalNumberFormat = new NumberFormatInfo() { NumberDecimalSeparator = "." };
}
