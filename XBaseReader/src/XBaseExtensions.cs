namespace XBaseReader;

/// <summary>
/// Defines BinaryReader extension methods.
/// </summary>
public static class XBaseExtensions
{
	/// <summary>
	/// Caps each ReadBytes call in Skip, so a large skip never allocates more than 2048 bytes at
	/// once.
	/// </summary>
	private const int kSkipBufferSize = 2048;
	private const char kNullChar = '\x0000';
	/// <summary>
	/// Fields shorter than this length take the ReadStringTrimEndShort path.
	/// </summary>
	private const int kMaxShortStringLength = 64;

	/// <summary>
	/// Wrapper for <see cref="BinaryReader"/>, which doesn't have a <c>Skip</c> method.
	/// </summary>
	/// <param name="binaryReader">The binary reader to act upon.</param>
	/// <param name="bytesToSkip">The number of bytes to skip.</param>
	public static void Skip(this BinaryReader binaryReader, int bytesToSkip)
	{
		// Skips in chunks; 5000 bytes become reads of 2048, 2048 and 904. ReadBytes returns fewer
		// bytes at end of stream without throwing, and the counter still drops by the requested
		// amount, so the loop always ends.
		while (bytesToSkip > 0)
		{
			int bytesToRead = Math.Min(bytesToSkip, kSkipBufferSize);
			binaryReader.ReadBytes(bytesToRead);
			bytesToSkip -= bytesToRead;
		}
	}

	/// <summary>
	/// Read a C-format string from the given BinaryReader.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the string from.</param>
	/// <param name="fieldLength">The expected length of the string.</param>
	/// <returns>Returns the string from the binary reader.</returns>
	/// <remarks>
	/// The string is assumed to have a total length of fieldLength bytes (characters).
	/// If the C-format string is less than the length, the string is nul-terminated.
	/// This method stops scanning at the first nul byte, or at the end of the field length,
	/// whichever comes first.
	/// </remarks>
	public static string ReadCString(this BinaryReader binaryReader, int fieldLength)
	{
		// ReadChars counts characters, not bytes, so a multibyte encoding can consume more than
		// fieldLength bytes. A zero length or an exhausted stream leaves the array empty, and
		// indexing it throws IndexOutOfRangeException.
		char[] bytes = binaryReader.ReadChars(fieldLength);
		if (bytes[0] == kNullChar)
			return string.Empty;
		// Cuts at the first NUL: an 11-char name "NAME" followed by seven NULs gives "NAME".
		for (int i = 0; i < fieldLength; i++)
		{
			if (bytes[i] == kNullChar)
				return new string(bytes, 0, i);
		}
		return new string(bytes, 0, fieldLength);
	}

	/// <summary>
	/// Reads a string from the given BinaryReader.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the string from.</param>
	/// <param name="fieldLength">The expected length of the string.</param>
	/// <returns>Returns the string from the binary reader.</returns>
	public static string ReadString(this BinaryReader binaryReader, int fieldLength)
	{
		// No trimming: padding spaces are kept, and only a leading NUL gives an empty string.
		char[] bytes = binaryReader.ReadChars(fieldLength);
		if (bytes[0] == kNullChar)
			return string.Empty;
		return new string(bytes, 0, fieldLength);
	}

	/// <summary>
	/// Reads a string from the given BinaryReader, trimming trailing spaces and nul chars.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the string from.</param>
	/// <param name="fieldLength">The expected length of the string.</param>
	/// <returns>Returns the string from the binary reader.</returns>
	public static string ReadStringTrimEnd(this BinaryReader binaryReader, int fieldLength)
	{
		// Both paths return the same text; only the way memory is handled differs.
		if (fieldLength < kMaxShortStringLength)
			return binaryReader.ReadStringTrimEndShort(fieldLength);
		else
			return binaryReader.ReadStringTrimEndLong(fieldLength);
	}

	// Read a long string, with field length >= kMaxShortStringLength, usualy not called often.
	private static string ReadStringTrimEndLong(this BinaryReader binaryReader, int fieldLength)
	{
		char[] bytes = binaryReader.ReadChars(fieldLength);
		if (bytes[0] == kNullChar)
			return string.Empty;
		// Same trimming as the short path: "ABC  " gives "ABC", and all blanks give an empty
		// string.
		while (fieldLength > 0 && (bytes[fieldLength - 1] == ' ' || bytes[fieldLength - 1] == kNullChar))
			fieldLength--;
		if (fieldLength == 0)
			return string.Empty;
		return new string(bytes, 0, fieldLength);
	}

	// Read a short string, with field length < kMaxShortStringLength, attempts to use  stack for memory allocations.
	private static string ReadStringTrimEndShort(this BinaryReader binaryReader, int fieldLength)
	{
		Span<char> bytes = stackalloc char[kMaxShortStringLength];
		bytes = binaryReader.ReadChars(fieldLength);
		if (bytes[0] == kNullChar)
			return string.Empty;
		// Trims trailing spaces and NULs; the slice then copies only the kept characters into the
		// new string.
		while (fieldLength > 0 && (bytes[fieldLength - 1] == ' ' || bytes[fieldLength - 1] == kNullChar))
			fieldLength--;
		if (fieldLength == 0)
			return string.Empty;
		return new string(bytes.Slice(0, fieldLength).ToArray());
	}

	/// <summary>
	/// Reads a string from the given BinaryReader, returning null if the value is blank.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the string from.</param>
	/// <param name="fieldLength">The expected length of the string.</param>
	/// <returns>Returns the string from the binary reader.</returns>
	public static string? ReadStringOrNull(this BinaryReader binaryReader, int fieldLength)
	{
		// Null only for a leading NUL; otherwise the full untrimmed text is returned.
		char[] bytes = binaryReader.ReadChars(fieldLength);
		if (bytes[0] == kNullChar)
			return null;
		return new string(bytes, 0, fieldLength);
	}

	/// <summary>
	/// Reads a string from the given BinaryReader, trimming trailing spaces and nul chars,
	/// and returning null if the value is blank.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the string from.</param>
	/// <param name="fieldLength">The expected length of the string.</param>
	/// <returns>Returns the string from the binary reader.</returns>
	public static string? ReadStringOrNullTrimEnd(this BinaryReader binaryReader, int fieldLength)
	{
		char[] bytes = binaryReader.ReadChars(fieldLength);
		if (bytes[0] == kNullChar)
			return null;
		while (fieldLength > 0 && (bytes[fieldLength - 1] == ' ' || bytes[fieldLength - 1] == kNullChar))
			fieldLength--;
		// Unlike ReadStringTrimEnd, an all-blank field gives null here, not an empty string.
		if (fieldLength == 0)
			return null;
		return new string(bytes, 0, fieldLength);
	}

	/// <summary>
	/// Read a 16bit integer from the given BinaryReader, in Big-Endian high-order byte first format.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the integer from.</param>
	/// <returns>Returns the integer from the binary reader.</returns>
	public static short ReadInt16BE(this BinaryReader binaryReader)
	{
		// High byte first: 0x12, 0x34 gives 0x1234, and the cast turns values from 0x8000 up
		// negative. If the stream ends early, ReadBytes returns fewer bytes and indexing throws.
		byte[] bytes = binaryReader.ReadBytes(2);
		return (short)(bytes[0] << 8 | bytes[1]);
	}

	/// <summary>
	/// Read a 32bit integer from the given BinaryReader, in Big-Endian high-order byte first format.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the integer from.</param>
	/// <returns>Returns the integer from the binary reader.</returns>
	public static int ReadInt32BE(this BinaryReader binaryReader)
	{
		// A first byte of 0x80 or more sets the sign bit, so the result is negative.
		byte[] bytes = binaryReader.ReadBytes(4);
		return (bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
	}

	/// <summary>
	/// Read a 16bit unsigned integer from the given BinaryReader, in Big-Endian high-order byte first format.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the integer from.</param>
	/// <returns>Returns the unsigned integer from the binary reader.</returns>
	public static ushort ReadUInt16BE(this BinaryReader binaryReader)
	{
		byte[] bytes = binaryReader.ReadBytes(2);
		return (ushort)(bytes[0] << 8 | bytes[1]);
	}

	/// <summary>
	/// Read a 32bit unsigned integer from the given BinaryReader, in Big-Endian high-order byte first format.
	/// </summary>
	/// <param name="binaryReader">The binary reader to read the integer from.</param>
	/// <returns>Returns the unsigned integer from the binary reader.</returns>
	public static uint ReadUInt32BE(this BinaryReader binaryReader)
	{
		// The cast reinterprets the sign bit: 0xFF, 0, 0, 0 gives 4278190080.
		byte[] bytes = binaryReader.ReadBytes(4);
		return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
	}

	/// <summary>
	/// Wraps the specified string with prefix and suffix.
	/// </summary>
	/// <param name="value">The string to be wrapped.</param>
	/// <param name="prefix">The prefix string to be added before the wrapped string.</param>
	/// <param name="suffix">The suffix string to be added after the wrapped string.</param>
	/// <returns>A new string containing the prefix, wrapped string, and suffix, or an empty string if the wrapped string is null or empty.</returns>
	public static string Wrap(this string value, string prefix, string suffix)
	{
		// A null or empty value drops prefix and suffix too: "x".Wrap("(", ")") gives "(x)", but
		// "".Wrap("(", ")") gives "".
		if (String.IsNullOrEmpty(value))
			return String.Empty;
		return prefix + value + suffix;
	}
}
