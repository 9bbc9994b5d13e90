using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the binary field type, which isn't yet supported.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Object&gt;" />
[DebuggerDisplay("Binary - Not implemented")]
public class XBaseFieldBinary : XBaseField<object>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldBinary"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldBinary(string name, int length) : base(name, length, -1)
	{
	}

	/// <summary>
	/// Gets the binary data.
	/// </summary>
	/// <value>The binary data.</value>
	/// <exception cref="NotImplementedException">Binary fields not currently implemented.</exception>
	public override object? Value {
		// Reading the value always throws, because Read never decodes the bytes.
		get
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Consumes exactly Length bytes so the fields that follow stay at their offsets.
	/// </summary>
	public override void Read(IByteReader byteReader)
	{
		byteReader.Skip(Length);
	}
}
