using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the boolean field type, when the value may be null.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Boolean?&gt;" />
[DebuggerDisplay("BooleanOrNull ({Value})")]
public sealed class XBaseFieldBooleanNull : XBaseField<bool?>
{
	private const int kExpectedLength = 1;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldBooleanNull" /> class.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="length">The expected length.</param>
	public XBaseFieldBooleanNull(string name, int length) : base(name, length, kExpectedLength)
	{
	}

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	/// <exception cref="XBaseDataFormatException">
	/// Thrown when an Xbase field contained a byte sequence other than T Y t y F N f n ? or space.
	/// </exception>
	public override void Read(IByteReader byteReader)
	{
		// Unlike XBaseFieldBoolean, an unknown char throws XBaseDataFormatException, and ? or
		// space gives null.
		char booleanByte = byteReader.ReadChar();
		switch (booleanByte)
		{
			case 'Y':
			case 'y':
			case 'T':
			case 't':
				Value = true;
				return;
			case 'N':
			case 'n':
			case 'F':
			case 'f':
				Value = false;
				return;
			case '?':
			case ' ':
				Value = null;
				return;
			default:
				throw new XBaseDataFormatException(Name, booleanByte.ToString());
		}
	}

	/// <summary>
	/// Null renders as "?", the same unknown marker that Read accepts.
	/// </summary>
	public override string ToString()
	{
		return Value == null ? "?" : Value.Value ? "T" : "F";
	}
}
