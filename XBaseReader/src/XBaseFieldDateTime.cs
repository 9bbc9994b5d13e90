using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the date time field type, which isn't implemented.
/// </summary>
/// <seealso cref="XBaseField&lt;System.Nullable&lt;System.DateTime&gt;&gt;" />
[DebuggerDisplay("DateTimeOrNull ({Value})")]
public sealed class XBaseFieldDateTime : XBaseField<DateTime?>
{
	private const int kExpectedLength = 8;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldDateTime"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldDateTime(string name, int length) : base(name, length, kExpectedLength)
	{
	}

	/// <summary>
	/// Parses the data contained in the binary reader
	/// </summary>
	/// <param name="byteReader">The binary reader positioned where the data resides.</param>
	public override void Read(IByteReader byteReader)
	{
		// Consumes the 8 bytes without decoding them so later fields stay aligned; the constructor
		// rejects any other length, and Value always throws.
		byteReader.Skip(Length);
	}

	/// <summary>
	/// Get the unsupported value of the field
	/// </summary>
	public override DateTime? Value {
		get {
			throw new NotImplementedException();
		}
	}
}
