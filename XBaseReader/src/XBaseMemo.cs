using System.Text;

namespace XBaseReader;

/// <summary>
/// Reads the text blocks of a memo file: a FoxPro .FPT file (big-endian block size in the header,
/// and a type and length before each block) or a dBASE III .DBT file (512-byte blocks ended by 0x1A).
/// </summary>
public sealed class XBaseMemo : IDisposable
{
	private const int kDbtBlockSize = 512;
	private const byte kDbtEnd = 0x1A;

	private readonly BinaryReader _reader;
	private readonly Encoding _encoding;
	private readonly bool _isFoxPro;
	private readonly int _blockSize;

	/// <summary>
	/// Opens the memo file.
	/// </summary>
	/// <param name="filePath">The path of the .FPT or .DBT file.</param>
	/// <param name="encoding">The encoding of the text.</param>
	public XBaseMemo(string filePath, Encoding encoding)
	{
		_encoding = encoding;
		_isFoxPro = !Path.GetExtension(filePath).Equals(".dbt", StringComparison.OrdinalIgnoreCase);
		_reader = new BinaryReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), encoding);
		if (_isFoxPro)
		{
			_reader.BaseStream.Position = 6;
			_blockSize = _reader.ReadUInt16BE();
			if (_blockSize == 0)
				_blockSize = 1;
		}
		else
		{
			_blockSize = kDbtBlockSize;
		}
	}

	/// <summary>
	/// Gets the text of the memo that starts at the block; block 0 means no memo and gives "".
	/// </summary>
	public string Get(int blockIndex)
	{
		if (blockIndex <= 0)
			return string.Empty;
		long position = (long)blockIndex * _blockSize;
		if (position >= _reader.BaseStream.Length)
			throw new XBaseFileFormatException($"Memo block {blockIndex} is past the end of the memo file");
		_reader.BaseStream.Position = position;
		if (_isFoxPro)
		{
			_reader.ReadInt32BE();
			int length = _reader.ReadInt32BE();
			byte[] bytes = _reader.ReadBytes(length);
			return _encoding.GetString(bytes);
		}
		var buffer = new List<byte>();
		int b;
		while ((b = _reader.BaseStream.ReadByte()) >= 0 && b != kDbtEnd)
			buffer.Add((byte)b);
		return _encoding.GetString(buffer.ToArray());
	}

	public void Dispose()
	{
		_reader.Dispose();
	}
}
