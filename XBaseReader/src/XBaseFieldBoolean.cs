using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the boolean field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Boolean&gt;" />
[DebuggerDisplay("Boolean ({Value})")]
public sealed class XBaseFieldBoolean : XBaseField<bool>
{
	private const int kExpectedLength = 1;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldBoolean" /> class.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="length">The expected length.</param>
	public XBaseFieldBoolean(string name, int length) : base(name, length, kExpectedLength)
	{
	}

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	public override void Read(IByteReader byteReader)
	{
		// Only Y, y, T and t mean true; any other char, including N, ? and space, gives false, so
		// this type never throws on content.
		char booleanByte = byteReader.ReadChar();
		switch (booleanByte)
		{
			case 'Y':
			case 'y':
			case 'T':
			case 't':
				Value = true;
				break;
			default:
				Value = false;
				break;

		}
	}

	/// <summary>
	/// Always renders T or F, so a stored Y comes back as T.
	/// </summary>
	public override string ToString()
	{
		return Value ? "T" : "F";
	}
}
