using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents a skipped column in the XBase file.
/// </summary>
/// <seealso cref="XBaseReader.IXBaseField" />
[DebuggerDisplay("Skip ({Length})")]
public sealed class XBaseFieldSkip : IXBaseField, IXFieldInfo
{
	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldSkip"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldSkip(string name, int length)
	{
		// Holds no value; it only remembers how many bytes to pass over.
		Length = length;
		Name = name;
	}

	/// <summary>
	/// Gets the length of the field in bytes.
	/// </summary>
	public int Length { get; set; }

	/// <summary>
	/// Gets the name of the field.
	/// </summary>
	public string Name { get; set; }

	/// <summary>
	/// Skip the next <see cref="Length" /> bytes.
	/// </summary>
	/// <param name="binaryReader">The binary reader to skip data from.</param>
	public void Read(BinaryReader binaryReader)
	{
		// Consumes bytes directly from the underlying stream.
		binaryReader.Skip(Length);
	}

	/// <summary>
	/// Skip the next <see cref="Length" /> bytes.
	/// </summary>
	/// <param name="byteReader">The binary reader to skip data from.</param>
	public void Read(IByteReader byteReader)
	{
		// Only moves the position inside the record already loaded, which keeps later fields
		// aligned.
		byteReader.Skip(Length);
	}

	/// <summary>
	/// Returns an empty string.
	/// </summary>
	/// <returns>An empty string.</returns>
	public override string ToString()
	{
		// A skipped column has no value, so it always renders as empty.
		return string.Empty;
	}
}
