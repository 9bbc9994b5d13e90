using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the double field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Double&gt;" />
[DebuggerDisplay("Double ({Value})")]
public sealed class XBaseFieldDouble : XBaseField<double>
{
	private const int kExpectedLength = 8;
	private int _decimalCount;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldDouble" /> class.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="length">The length.</param>
	/// <param name="decimalCount">The decimal count.</param>
	public XBaseFieldDouble(string name, int length, int decimalCount) : base(name, length, kExpectedLength)
	{
		// Length must be 8, or the base constructor throws XBaseFileFormatException.
		DecimalCount = decimalCount;
	}

	/// <summary>
	/// Gets or sets the decimal count.
	/// </summary>
	/// <value>The decimal count.</value>
	public int DecimalCount { get => _decimalCount; set => _decimalCount = value; }

	/// <summary>
	/// Parses the data contained in the binary reader
	/// </summary>
	/// <param name="byteReader">The binary reader positioned where the data resides.</param>
	public override void Read(IByteReader byteReader)
	{
		// A raw 8-byte little-endian IEEE 754 value; there is no null form, and all-zero bytes
		// read as 0.0.
		Value = byteReader.ReadDoubleLE();
	}

	public override string ToString()
	{
		// Uses DecimalCount digits: 2.5 with 3 renders as "2.500".
		return Value.ToString("F" + DecimalCount.ToString());
	}
}
