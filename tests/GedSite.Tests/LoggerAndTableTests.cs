/*
 * Checks a file logger and an xBase table reader. The logger test writes through a logger from a
 * FileFactory, turns debug off, then checks the lines in the file and the per-level counts. The
 * table test writes a six-column .dbf and its .fpt memo file byte by byte, then reads them through
 * XBaseTable into PersonRecord objects matched by XBaseColumn attributes.
 */
using System.Text;
using CalnoVia.Logger;
using XBaseReader;
using Xunit;

namespace GedSite.Tests;

public class FileLoggerTests
{
	[Fact]
	public void WritesLevelledLinesAndCountsThemPerFactory()
	{
		string path = Path.Combine(Path.GetTempPath(), "gs-log-" + Guid.NewGuid().ToString("N") + ".log");
		var factory = new FileFactory(path);
		var log = factory.GetLogger("Tests.Logger" + Guid.NewGuid().ToString("N"));
		log.Info("started {0}", 1);
		log.Error("broken");
		// Debug is off from here on, so the debug line never reaches the file and DebugCount stays
		// 0.
		factory.IsDebugEnabled = false;
		log.Debug("hidden");
		log.WriteLine("raw text");

		string[] lines = File.ReadAllLines(path);
		// Three lines: the info line, the error line and the raw WriteLine text.
		Assert.Equal(3, lines.Length);
		Assert.Matches(@"^\d\d:\d\d:\d\d\.\d{3} INFO  Tests\.Logger\w+ started 1$", lines[0]);
		Assert.Contains("ERROR", lines[1]);
		Assert.Equal("raw text", lines[2]);
		Assert.Equal(1, log.InfoCount);
		Assert.Equal(1, log.ErrorCount);
		Assert.Equal(0, log.DebugCount);
		log.ResetCounts();
		// Resetting the logger's counts also clears the error count the factory reports.
		Assert.Equal(0, factory.ErrorCount);
		File.Delete(path);
	}
}

public class XBaseTableTests
{
	public sealed class PersonRecord
	{
		[XBaseColumn(Field = "NAME", Index = 0)] public string Name { get; set; } = "";
		[XBaseColumn(Field = "AGE", Index = 1)] public int Age { get; set; }
		[XBaseColumn(Field = "BORN", Index = 2)] public DateTime? Born { get; set; }
		[XBaseColumn(Field = "LIVING", Index = 3)] public bool Living { get; set; }
		[XBaseColumn(Field = "NOTE", Index = 4)] public string Note { get; set; } = "";
		[XBaseColumn(Field = "FEE", Index = 5)] public decimal? Fee { get; set; }
	}

	/// <summary>
	/// Writes one 32-byte field descriptor: an 11-byte zero-padded name, the type, 4 reserved
	/// bytes, the length, the decimals and 14 reserved bytes.
	/// </summary>
	private static void Column(BinaryWriter w, string name, char type, int length, int decimals = 0)
	{
		var n = new byte[11];
		Encoding.ASCII.GetBytes(name).CopyTo(n, 0);
		w.Write(n);
		w.Write((byte)type);
		w.Write(new byte[4]);
		w.Write((byte)length);
		w.Write((byte)decimals);
		w.Write(new byte[14]);
	}

	/// <summary>
	/// Pads with spaces to the field length; a longer string is not cut.
	/// </summary>
	private static byte[] Text(string s, int length) => Encoding.ASCII.GetBytes(s.PadRight(length));

	[Fact]
	public void ReadsCharacterNumericDateLogicalAndMemoFieldsIntoRecords()
	{
		string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs-dbf-" + Guid.NewGuid().ToString("N"))).FullName;
		string dbf = Path.Combine(folder, "people.dbf");
		// One deletion-flag byte plus the six field lengths: 1 + 10 + 3 + 8 + 1 + 4 + 8 = 35.
		int recordLength = 1 + 10 + 3 + 8 + 1 + 4 + 8;
		using (var w = new BinaryWriter(File.Create(dbf)))
		{
			w.Write((byte)0x30);
			w.Write(new byte[] { 124, 1, 1 });
			w.Write(3);
			// Header length: 32 header bytes, six descriptors of 32 bytes and the 0x0D terminator,
			// so 32 + 192 + 1 = 225.
			w.Write((ushort)(32 + 6 * 32 + 1));
			w.Write((ushort)recordLength);
			w.Write(new byte[20]);
			Column(w, "NAME", 'C', 10);
			Column(w, "AGE", 'N', 3);
			Column(w, "BORN", 'D', 8);
			Column(w, "LIVING", 'L', 1);
			Column(w, "NOTE", 'M', 4);
			Column(w, "FEE", 'Y', 8, 4);
			w.Write((byte)0x0D);
			// Ann's memo field holds block number 1, and her currency field holds 123456789012,
			// which reads as 12345678.9012 with 4 decimals.
			w.Write((byte)' '); w.Write(Text("Ann", 10)); w.Write(Text(" 42", 3)); w.Write(Text("19800315", 8)); w.Write((byte)'T'); w.Write(1); w.Write(123456789012L);
			// The '*' flag marks this record deleted, so the reader skips it.
			w.Write((byte)'*'); w.Write(Text("Gone", 10)); w.Write(Text("  1", 3)); w.Write(Text("", 8)); w.Write((byte)'F'); w.Write(0); w.Write(0L);
			w.Write((byte)' '); w.Write(Text("Bob", 10)); w.Write(Text("  7", 3)); w.Write(Text("", 8)); w.Write((byte)'F'); w.Write(0); w.Write(0L);
		}
		using (var w = new BinaryWriter(File.Create(Path.Combine(folder, "people.fpt"))))
		{
			// The memo header fills 64 bytes.
			w.Write(new byte[] { 0, 0, 0, 2, 0, 0, 0, 64 });
			w.Write(new byte[56]);
			byte[] memo = Encoding.ASCII.GetBytes("A long note");
			w.Write(new byte[] { 0, 0, 0, 1, 0, 0, 0, (byte)memo.Length });
			w.Write(memo);
		}

		List<PersonRecord> people;
		using (var table = new XBaseTable(dbf))
		{
			Assert.Equal(6, table.Columns.Count);
			Assert.Equal(XBaseColumnType.Memo, table.Columns[4].ColumnType);
			people = table.Read<PersonRecord>().ToList();
		}

		// Only two of the three records come back, because the deleted one is skipped.
		Assert.Equal(2, people.Count);
		Assert.Equal("Ann", people[0].Name);
		Assert.Equal(42, people[0].Age);
		Assert.Equal(new DateTime(1980, 3, 15), people[0].Born);
		Assert.True(people[0].Living);
		Assert.Equal("A long note", people[0].Note);
		Assert.Equal(12345678.9012m, people[0].Fee);
		Assert.Equal("Bob", people[1].Name);
		// Bob's blank date reads as null, his zero memo block as an empty note and his zero
		// currency as null.
		Assert.Null(people[1].Born);
		Assert.False(people[1].Living);
		Assert.Equal("", people[1].Note);
		Assert.Null(people[1].Fee);
		Directory.Delete(folder, true);
	}
}
