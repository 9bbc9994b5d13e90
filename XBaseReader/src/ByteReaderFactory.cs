/*
 * Returns a little-endian record reader on little-endian machines; on any other platform it throws
 * NotImplementedException.
 */
using System.Text;

namespace XBaseReader;

internal static class ByteReaderFactory
{
	public static IByteReader GetByteReader(int recordLength, Encoding encoding)
	{
		if (BitConverter.IsLittleEndian)
			return new ByteReaderLE(recordLength, encoding);

		throw new NotImplementedException($"{nameof(IByteReader)} is not implemented for this platform");
	}
}
