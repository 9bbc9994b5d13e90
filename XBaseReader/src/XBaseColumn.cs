using System.Diagnostics.CodeAnalysis;

namespace XBaseReader;

/// <summary>
/// Describes a column of an XBase file.
/// </summary>
public sealed class XBaseColumn
{
	private readonly int _index;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseColumn"/> class.
	/// </summary>
	/// <param name="binaryReader">The binary reader the class uses to read column data.</param>
	/// <param name="index">The position of the column in the record.</param>
	public XBaseColumn(BinaryReader binaryReader, int index)
	{
		_index = index;
		Read(binaryReader);
	}

	/// <summary>
	/// Gets the position column in the record.
	/// </summary>
	public int Index => _index;

	/// <summary>
	/// Gets the name of the column.
	/// </summary>
	public string Name { get; private set; }

	/// <summary>
	/// Gets the type of the column.
	/// </summary>
	public XBaseColumnType ColumnType { get; private set; }

	/// <summary>
	/// Gets the length in bytes.
	/// </summary>
	public int Length { get; private set; }

	/// <summary>
	/// Gets the number of decimals, for numeric columns.
	/// </summary>
	public int DecimalCount { get; private set; }

	[MemberNotNull(nameof(Name))]
	private void Read(BinaryReader binaryReader)
	{
		Name = binaryReader.ReadCString(11);
		byte columnTypeByte = binaryReader.ReadByte();
		// Any byte value is accepted; values not named in XBaseColumnType are kept as they are.
		ColumnType = (XBaseColumnType)columnTypeByte;
		binaryReader.Skip(4);
		// The length is a single byte, so a column here is at most 255 bytes long.
		Length = binaryReader.ReadByte();
		DecimalCount = binaryReader.ReadByte();
		binaryReader.Skip(14);
	}
}
