using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the Int32 field type.
/// </summary>
[DebuggerDisplay("Int32 ({Value})")]
public sealed class XBaseFieldInt32 : XBaseField<int>
{
	private const int kExpectedLength = 4;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldInt32"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldInt32(string name, int length) : base(name, length, kExpectedLength)
	{
	}

	/// <summary>
	/// Parses the data contained in the binary reader
	/// </summary>
	/// <param name="byteReader">The binary reader positioned where the data resides.</param>
	public override void Read(IByteReader byteReader)
	{
		// A signed 4-byte little-endian binary value; 0x10, 0x27, 0, 0 gives 10000. The
		// constructor rejects any length but 4.
		Value = byteReader.ReadInt32LE();
	}
}
