namespace XBaseReader;

/// <summary>
/// The type codes of XBase (dBASE and Visual FoxPro) columns.
/// </summary>
public enum XBaseColumnType : byte
{
	NullFlags = (byte)'0',
	Binary = (byte)'B',
	Character = (byte)'C',
	Currency = (byte)'Y',
	Date = (byte)'D',
	DateTime = (byte)'T',
	Double = (byte)'O',
	Float = (byte)'F',
	General = (byte)'G',
	Integer = (byte)'I',
	Logical = (byte)'L',
	Memo = (byte)'M',
	Number = (byte)'N',
	Picture = (byte)'P',
	Varbinary = (byte)'Q',
	Varchar = (byte)'V',
}
