using System.Diagnostics;
using System.Globalization;

namespace XBaseReader;

/// <summary>
/// Represents the number field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Int32&gt;" />
[DebuggerDisplay("Number ({Value})")]
public sealed class XBaseFieldNumber : XBaseField<int>
{
	private static readonly NumberFormatInfo IntNumberFormat = new NumberFormatInfo();

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldNumber"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldNumber(string name, int length) : base(name, length, -1)
	{
	}

	/// <summary>
	/// Parses the data contained in the binary reader
	/// </summary>
	/// <param name="byteReader">The binary reader positioned where the data resides.</param>
	/// <exception cref="XBaseDataFormatException">
	/// Thrown if the data can't be parsed as an integer.
	/// </exception>
	public override void Read(IByteReader byteReader)
	{
		// Trailing spaces are trimmed, and a blank field reads as 0, the same as a stored zero.
		string stringBuffer = byteReader.ReadStringTrimEnd(Length);
		if (string.IsNullOrEmpty(stringBuffer))
		{
			Value = 0;
			return;
		}
		// NumberStyles.Integer allows a sign and spaces but no decimal point, so "12.0" and values
		// beyond int range fail here.
		if (int.TryParse(stringBuffer, NumberStyles.Integer, IntNumberFormat, out int result))
		{
			Value = result;
			return;
		}
		// Text that starts with '*' reads as 0 instead of throwing.
		if (stringBuffer.Length > 0 && stringBuffer[0] == '*')
		{
			Value = 0;
			return;
		}
		throw new XBaseDataFormatException(Name, stringBuffer);
	}
}
