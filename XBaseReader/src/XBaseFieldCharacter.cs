using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the character field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Char&gt;" />
[DebuggerDisplay("Character ({Value})")]
public class XBaseFieldCharacter : XBaseField<char>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldCharacter" /> class.
	/// </summary>
	/// <param name="name">The name.</param>
	public XBaseFieldCharacter(string name) : base(name, 1, -1)
	{
	}

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	public override void Read(IByteReader byteReader)
	{
		// Length is fixed at 1 with no check; the single byte is decoded with the record's
		// encoding.
		Value = byteReader.ReadChar();
	}
}
