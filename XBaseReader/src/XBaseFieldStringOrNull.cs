using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the string field type, when empty strings are stored as null.
/// </summary>
/// <seealso cref="XBaseField&lt;System.String&gt;" />
[DebuggerDisplay("StringOrNull ({Value})")]
public class XBaseFieldStringOrNull : XBaseField<string>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldStringOrNull" /> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldStringOrNull(string name, int length) : base(name, length, -1)
	{
	}

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	public override void Read(IByteReader byteReader)
	{
		// A leading NUL gives null, but an all-blank field gives an empty string, not null.
		Value = byteReader.ReadStringOrNullTrimEnd(Length);
	}
}
