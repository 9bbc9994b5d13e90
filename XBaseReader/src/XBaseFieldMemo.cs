using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the memo field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.String&gt;" />
[DebuggerDisplay("Memo ({DebuggerValue()})")]
public sealed class XBaseFieldMemo : XBaseField<string>
{
	private const int kBinaryOffsetLength = 4;

	private readonly XBaseMemo _memo;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldMemo" /> class.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="length">The expected length.</param>
	/// <param name="memo">The <see cref="XBaseMemo"/> object to read memo data from.</param>
	public XBaseFieldMemo(string name, int length, XBaseMemo memo) : base(name, length, -1)
	{
		_memo = memo;
	}

	/// <summary>
	/// Read data from binary reader.
	/// </summary>
	/// <param name="byteReader">The binary reader.</param>
	public override void Read(IByteReader byteReader)
	{
		// A 4-byte field holds a binary little-endian block number; other lengths hold the number
		// as text.
		if (Length == kBinaryOffsetLength)
		{
			int blockOffset = byteReader.ReadInt32LE();
			Value = _memo.Get(blockOffset);
			return;
		}
		// Only a leading NUL gives an empty string. Digits may be padded with spaces; any other
		// text, including only spaces, throws FormatException from int.Parse.
		string fieldValue = byteReader.ReadString(Length);
		if (string.IsNullOrEmpty(fieldValue))
		{
			Value = string.Empty;
			return;
		}
		int blockIndex = int.Parse(fieldValue);
		Value = _memo.Get(blockIndex);
	}

	/// <summary>
	/// Shows at most the first 24 characters in the debugger.
	/// </summary>
	private string? DebuggerValue()
	{
		if (string.IsNullOrEmpty(Value))
			return string.Empty;
		return Value.Substring(0, Math.Min(24, Value.Length));
	}
}
