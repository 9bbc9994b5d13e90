/*
 * Holds one fixed-length record in a reused buffer and decodes fields from it with a moving
 * cursor. ReadRecord fills the buffer from a BinaryReader and resets the cursor to zero, so it
 * must run before each record's field reads. Every read method then checks the requested span with
 * VerifyCount, decodes the bytes, and advances the cursor by the bytes consumed.
 */
using System.Text;

namespace XBaseReader;

/// <summary>
/// Reads data from byte arrays encoded in little-endian format.
/// </summary>
public class ByteReaderLE : IByteReader
{
	private const byte NulByte = 0x00;

	private readonly int _recordLength;
	private readonly Encoding _encoding;
	/// <summary>
	/// Allocated once and overwritten by each ReadRecord call, so spans from ReadBytes show the
	/// next record's data after that call.
	/// </summary>
	private readonly byte[] _record;
	private int _position;

	public ByteReaderLE(int recordLength, Encoding encoding)
	{
		_recordLength = recordLength;
		_encoding = encoding;
		_record = new byte[recordLength];
	}

	public void ReadRecord(BinaryReader binaryReader)
	{
		int bytesRead = binaryReader.Read(_record, 0, _recordLength);
		// Either a full record or a single byte is accepted; any other count throws
		// XBaseFileFormatException.
		if (bytesRead != _recordLength && bytesRead != 1)
			throw new XBaseFileFormatException();
		_position = 0;
	}

	private void VerifyCount(int count)
	{
		// Runs before the cursor moves, so a throw leaves the position unchanged.
		if (_position + count > _recordLength + 1)
			throw new ArgumentException("Attempt to read past end of record");
	}

	public byte ReadByte()
	{
		VerifyCount(1);
		_position++;
		return _record[_position - 1];
	}


	public Span<byte> ReadBytes(int count)
	{
		VerifyCount(count);
		// Wraps the shared buffer without copying, so the caller must use the bytes before the
		// next ReadRecord.
		Span<byte> span = new Span<byte>(_record, _position, count);
		_position += count;
		return span;
	}

	public char ReadChar()
	{
		return ReadChars(1)[0];
	}

	public char[] ReadChars(int count)
	{
		VerifyCount(count);
		int position = _position;
		_position += count;
		return _encoding.GetChars(_record, position, count);
	}

	public double ReadDoubleBE()
	{
		throw new NotImplementedException(nameof(ReadDoubleBE));
	}

	public double ReadDoubleLE()
	{
		VerifyCount(8);
		double value = BitConverter.ToDouble(_record, _position);
		_position += 8;
		return value;
	}

	public string ReadString(int count)
	{
		VerifyCount(count);
		int initialPosition = _position;
		_position += count;
		// A NUL first byte marks an empty field; the cursor has already moved past all count
		// bytes, so the next field still starts in the right place.
		if (_record[initialPosition] == NulByte)
			return String.Empty;
		return new string(_encoding.GetChars(_record, initialPosition, count));
	}

	public string ReadStringTrimEnd(int count)
	{
		VerifyCount(count);
		int initialPosition = _position;
		_position += count;
		if (_record[initialPosition] == NulByte)
			return String.Empty;
		// Drops trailing spaces and NULs: with count 5 and bytes A, B, space, space, NUL, count
		// falls to 2 and the result is "AB".
		while (count > 0 && (_record[initialPosition + count - 1] == ' ' || _record[initialPosition + count - 1] == NulByte))
			count--;
		if (count == 0)
			return String.Empty;
		return new string(_encoding.GetChars(_record, initialPosition, count));
	}

	public string? ReadStringOrNull(int count)
	{
		VerifyCount(count);
		int initialPosition = _position;
		_position += count;
		if (_record[initialPosition] == NulByte)
			return null;
		return new string(_encoding.GetChars(_record, initialPosition, count));
	}

	public string? ReadStringOrNullTrimEnd(int count)
	{
		VerifyCount(count);
		int initialPosition = _position;
		_position += count;
		// Only a NUL first byte yields null; a field of only spaces trims to an empty string
		// instead.
		if (_record[initialPosition] == NulByte)
			return null;
		while (count > 0 && (_record[initialPosition + count - 1] == ' ' || _record[initialPosition + count - 1] == NulByte))
			count--;
		if (count == 0)
			return String.Empty;
		return new string(_encoding.GetChars(_record, initialPosition, count));
	}

	public short ReadInt16LE()
	{
		Span<byte> bytes = ReadBytes(2);
		// Assembles the low byte first: bytes 0x01, 0x02 give 0x0201, which is 513; the short cast
		// keeps a set top bit as negative.
		return (short)(bytes[1] << 8 | bytes[0]);
	}

	public int ReadInt32LE()
	{
		Span<byte> bytes = ReadBytes(4);
		return (bytes[3] << 24 | bytes[2] << 16 | bytes[1] << 8 | bytes[0]);
	}

	public ushort ReadUInt16LE()
	{
		Span<byte> bytes = ReadBytes(2);
		return (ushort)(bytes[1] << 8 | bytes[0]);
	}

	public uint ReadUInt32LE()
	{
		Span<byte> bytes = ReadBytes(4);
		return (uint)(bytes[3] << 24 | bytes[2] << 16 | bytes[1] << 8 | bytes[0]);
	}

	public short ReadInt16BE()
	{
		Span<byte> bytes = ReadBytes(2);
		// High byte first, the reverse of ReadInt16LE: bytes 0x01, 0x02 give 0x0102, which is 258.
		return (short)(bytes[0] << 8 | bytes[1]);
	}

	public int ReadInt32BE()
	{
		Span<byte> bytes = ReadBytes(4);
		return (bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
	}

	public ushort ReadUInt16BE()
	{
		Span<byte> bytes = ReadBytes(2);
		return (ushort)(bytes[0] << 8 | bytes[1]);
	}

	public uint ReadUInt32BE()
	{
		Span<byte> bytes = ReadBytes(4);
		return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
	}

	public void Skip(int count)
	{
		// Advances the cursor without decoding, for fields whose bytes are not read.
		VerifyCount(count);
		_position += count;
	}
}
