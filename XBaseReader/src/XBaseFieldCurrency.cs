using System.Diagnostics;
using System.Linq;

namespace XBaseReader;

/// <summary>
/// Represents the currency field type, when the value may be null.
/// </summary>
[DebuggerDisplay("CurrencyOrNull ({Value})")]
public sealed class XBaseFieldCurrency : XBaseField<decimal?>
{
	private int _decimalCount;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldCurrency" /> class.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="length">The length.</param>
	/// <param name="decimalCount">The decimal count.</param>
	public XBaseFieldCurrency(string name, int length, int decimalCount) : base(name, length, -1)
	{
		DecimalCount = decimalCount;
	}

	/// <summary>
	/// Gets or sets the decimal count.
	/// </summary>
	/// <value>The decimal count.</value>
	public int DecimalCount { get => _decimalCount; set => _decimalCount = value; }

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	public override void Read(IByteReader byteReader)
	{
		// An all-zero field gives null.
		Span<byte> fieldBytes = byteReader.ReadBytes(Length);
		if (fieldBytes.ToArray().All(b => b == 0))
		{
			Value = null;
			return;
		}
		// Reads the first 8 bytes as a signed little-endian integer, so Length must be at least
		// 8 or ToInt64 throws. The value is scaled by 10,000: a raw 12345678 gives 1234.5678,
		// exactly, as decimal keeps every digit.
		long value = BitConverter.ToInt64(fieldBytes.ToArray(), 0);
		Value = (decimal)value / 10000;
	}

	public override string ToString()
	{
		// Uses DecimalCount digits: with 2, 1234.5678 renders as "1234.57".
		return Value == null ? string.Empty : Value.Value.ToString("F" + DecimalCount.ToString());
	}
}
