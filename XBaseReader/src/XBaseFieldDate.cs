using System.Diagnostics;

namespace XBaseReader;

/// <summary>
/// Represents the date field type.
/// </summary>
/// <seealso cref="XBaseField&lt;System.DateTime?&gt;" />
[DebuggerDisplay("DateOrNull ({Value})")]
public sealed class XBaseFieldDate : XBaseField<DateTime?>
{
	private const int kExpectedLength = 8;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseFieldDate"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	public XBaseFieldDate(string name, int length) : base(name, length, kExpectedLength)
	{
	}

	/// <summary>
	/// Parses the data contained in the binary reader
	/// </summary>
	/// <param name="byteReader">The binary reader positioned where the data resides.</param>
	public override void Read(IByteReader byteReader)
	{
		// Expects YYYYMMDD digits; a blank or all-space field gives null.
		string dateText = byteReader.ReadStringTrimEnd(Length);
		if (string.IsNullOrWhiteSpace(dateText))
		{
			Value = null;
			return;
		}
		try
		{
			// Short text, non-digits or impossible dates such as 20230231 throw here and end as
			// null instead of failing the record. "20240315" gives 15 March 2024.
			int year = int.Parse(dateText[..4]);
			int month = int.Parse(dateText.Substring(4, 2));
			int day = int.Parse(dateText.Substring(6, 2));
			Value = new DateTime(year, month, day);
		}
		catch (Exception)
		{
			// Corrupted dBase data will just be skipped and value set to null
			Value = null;
		}
	}

	public override string ToString()
	{
		// Writes back in the same yyyyMMdd layout.
		return Value?.ToString("yyyyMMdd") ?? string.Empty;
	}
}
