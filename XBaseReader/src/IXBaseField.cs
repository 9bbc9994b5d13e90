namespace XBaseReader;

/// <summary>
/// A field of a record that reads its data from the record buffer.
/// </summary>
public interface IXBaseField
{
	void Read(IByteReader byteReader);
}
