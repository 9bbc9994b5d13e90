namespace XBaseReader;

/// <summary>
/// Reads the fields of one record that has been loaded into a buffer.
/// </summary>
public interface IByteReader
{
	void ReadRecord(BinaryReader binaryReader);
	byte ReadByte();
	Span<byte> ReadBytes(int count);
	char ReadChar();
	char[] ReadChars(int count);
	double ReadDoubleBE();
	double ReadDoubleLE();
	string ReadString(int count);
	string ReadStringTrimEnd(int count);
	string? ReadStringOrNull(int count);
	string? ReadStringOrNullTrimEnd(int count);
	short ReadInt16LE();
	int ReadInt32LE();
	ushort ReadUInt16LE();
	uint ReadUInt32LE();
	short ReadInt16BE();
	int ReadInt32BE();
	ushort ReadUInt16BE();
	uint ReadUInt32BE();
	void Skip(int count);
}
