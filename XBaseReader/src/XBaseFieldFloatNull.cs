using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace XBaseReader;

/// <summary>
/// Represents the floating point (float) field type.
/// </summary>
/// <seealso cref="XBaseField&lt;float?&gt;" />
[DebuggerDisplay("FloatOrNull ({Value})")]
public sealed class XBaseFieldFloatNull : XBaseField<float?>
{
	private int _decimalCount;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldFloatNull" /> class.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="length">The expected length.</param>
	/// <param name="decimalCount">The number of digits following the decimal.</param>
	public XBaseFieldFloatNull(string name, int length, int decimalCount) : base(name, length, -1)
	{
		DecimalCount = decimalCount;
	}

	/// <summary>
	/// Gets or sets the number of digits following the decimal point.
	/// </summary>
	public int DecimalCount { get => _decimalCount; set => _decimalCount = value; }

	private static readonly NumberFormatInfo FloatNumberFormat = new NumberFormatInfo() { NumberDecimalSeparator = "." };

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	public override void Read(IByteReader byteReader)
	{
		Span<byte> fieldBytes = byteReader.ReadBytes(Length);
		// A zero first byte gives null.
		if (fieldBytes[0] == 0)
		{
			Value = null;
			return;
		}
		// Decoded as ASCII, so bytes above 0x7F become '?' and the parse fails. Unlike the decimal
		// types, text that does not parse gives null instead of throwing; "  1.5e3" gives 1500.
		if (float.TryParse(Encoding.ASCII.GetString(fieldBytes.ToArray()), NumberStyles.Float, FloatNumberFormat, out float result))
		{
			Value = result;
			return;
		}
		Value = null;
	}

	public override string ToString()
	{
		// Null renders as an empty string; otherwise DecimalCount digits are used.
		return Value == null ? string.Empty : Value.Value.ToString("F" + DecimalCount.ToString());
	}
}
