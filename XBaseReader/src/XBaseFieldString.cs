using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the string field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.String&gt;" />
[DebuggerDisplay("String ({Value})")]
public class XBaseFieldString : XBaseField<string>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldString" /> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldString(string name, int length) : base(name, length, -1)
	{
		// Starts as an empty string so Value is not null before the first Read.
		Value = String.Empty;
	}

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	public override void Read(IByteReader byteReader)
	{
		// Trims trailing spaces and NULs; a leading NUL gives an empty string, never null.
		Value = byteReader.ReadStringTrimEnd(Length);
	}
}
