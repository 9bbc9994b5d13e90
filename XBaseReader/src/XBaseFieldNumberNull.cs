using System.Diagnostics;
using System.Globalization;

namespace XBaseReader;

/// <summary>
/// Represents the number field type, when the value may be null.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Int32?&gt;" />
[DebuggerDisplay("NumberOrNull ({Value})")]
public sealed class XBaseFieldNumberNull : XBaseField<int?>
{
	private static readonly NumberFormatInfo IntNumberFormat = new NumberFormatInfo();

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldNumberNull"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldNumberNull(string name, int length) : base(name, length, -1)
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
		// Untrimmed; only a leading NUL gives null. Surrounding spaces parse, but a field of only
		// spaces throws.
		string? stringBuffer = byteReader.ReadStringOrNull(Length);
		if (stringBuffer == null)
		{
			Value = null;
			return;
		}
		// Unlike XBaseFieldNumber, a leading '*' is not accepted and throws
		// XBaseDataFormatException.
		if (int.TryParse(stringBuffer, NumberStyles.Integer, IntNumberFormat, out int result))
		{
			Value = result;
			return;
		}
		throw new XBaseDataFormatException(Name, stringBuffer);
	}
}
