using System.Reflection;
using System.Text;

namespace XBaseReader;

/// <summary>
/// Reads an XBase (.DBF) table: the header, the column descriptors and the records, each record
/// mapped to a new instance of a class whose properties carry <see cref="XBaseColumnAttribute"/>.
/// A memo file (.FPT, or .DBT) beside the table is opened when the table has memo columns.
/// </summary>
public sealed class XBaseTable : IDisposable
{
	private const int kHeaderLength = 32;
	private const byte kColumnsEnd = 0x0D;
	private const byte kDeletedFlag = (byte)'*';

	private readonly BinaryReader _reader;
	private readonly Encoding _encoding;
	private readonly string _filePath;
	private XBaseMemo? _memo;

	/// <summary>
	/// Opens the table and reads its header and column descriptors.
	/// </summary>
	/// <param name="filePath">The path of the .DBF file.</param>
	/// <param name="encoding">The encoding of the text fields; Windows-1252 when not given.</param>
	public XBaseTable(string filePath, Encoding? encoding = null)
	{
		_filePath = filePath;
		_encoding = encoding ?? Encoding.GetEncoding(1252);
		_reader = new BinaryReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _encoding);
		if (_reader.BaseStream.Length < kHeaderLength)
			throw new XBaseFileFormatException($"File {filePath} is too short for an XBase table");
		Version = _reader.ReadByte();
		_reader.Skip(3);
		RecordCount = _reader.ReadInt32();
		HeaderLength = _reader.ReadUInt16();
		RecordLength = _reader.ReadUInt16();
		_reader.Skip(20);
		var columns = new List<XBaseColumn>();
		while (_reader.BaseStream.Position + kHeaderLength <= HeaderLength && _reader.PeekChar() != kColumnsEnd)
			columns.Add(new XBaseColumn(_reader, columns.Count));
		Columns = columns;
	}

	/// <summary>Gets the version byte of the table.</summary>
	public byte Version { get; }

	/// <summary>Gets the number of records, deleted ones included.</summary>
	public int RecordCount { get; }

	/// <summary>Gets the length of the header in bytes.</summary>
	public int HeaderLength { get; }

	/// <summary>Gets the length of a record in bytes, with its deletion flag.</summary>
	public int RecordLength { get; }

	/// <summary>Gets the columns in record order.</summary>
	public IReadOnlyList<XBaseColumn> Columns { get; }

	/// <summary>
	/// Reads every record that is not deleted into a new <typeparamref name="T"/>.
	/// </summary>
	public IEnumerable<T> Read<T>() where T : new()
	{
		var properties = GetClassColumns(typeof(T));
		var fields = new IXBaseField[Columns.Count];
		var targets = new PropertyInfo?[Columns.Count];
		var convertNulls = new bool[Columns.Count];
		foreach (var column in Columns)
		{
			var classColumn = properties.FirstOrDefault(c => c.Field.Equals(column.Name, StringComparison.OrdinalIgnoreCase));
			var property = classColumn is null ? null : typeof(T).GetProperty(classColumn.Property);
			targets[column.Index] = property;
			convertNulls[column.Index] = classColumn?.ConvertNulls ?? true;
			fields[column.Index] = property is null ? new XBaseFieldSkip(column.Name, column.Length) : CreateField(column, property.PropertyType);
		}

		var byteReader = ByteReaderFactory.GetByteReader(RecordLength, _encoding);
		_reader.BaseStream.Position = HeaderLength;
		for (int i = 0; i < RecordCount; i++)
		{
			byteReader.ReadRecord(_reader);
			byte flag = byteReader.ReadByte();
			if (flag == kDeletedFlag)
				continue;
			var record = new T();
			for (int c = 0; c < fields.Length; c++)
			{
				fields[c].Read(byteReader);
				if (targets[c] is PropertyInfo property)
					SetValue(record, property, fields[c], convertNulls[c]);
			}
			yield return record;
		}
	}

	/// <summary>
	/// Gets the columns of a record class from its <see cref="XBaseColumnAttribute"/> properties.
	/// </summary>
	public static List<ClassColumn> GetClassColumns(Type type)
	{
		var result = new List<ClassColumn>();
		foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
		{
			if (property.GetCustomAttribute<XBaseColumnAttribute>() is XBaseColumnAttribute attribute)
				result.Add(new ClassColumn(property, attribute));
		}
		return result;
	}

	private static void SetValue(object record, PropertyInfo property, IXBaseField field, bool convertNulls)
	{
		object? value = field.GetType().GetProperty("Value")!.GetValue(field);
		if (value is null)
		{
			if (!convertNulls)
				throw new XBaseDataFormatException($"Field {((IXFieldInfo)field).Name} is null");
			if (property.PropertyType == typeof(string))
				value = string.Empty;
			else if (property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) is null)
				value = Activator.CreateInstance(property.PropertyType);
		}
		else
		{
			var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			if (target != typeof(object) && !target.IsInstanceOfType(value))
				value = Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
		}
		property.SetValue(record, value);
	}

	private IXBaseField CreateField(XBaseColumn column, Type propertyType)
	{
		bool nullable = Nullable.GetUnderlyingType(propertyType) is not null;
		var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
		switch (column.ColumnType)
		{
			case XBaseColumnType.Character:
			case XBaseColumnType.Varchar:
				if (type == typeof(char) && column.Length == 1)
					return new XBaseFieldCharacter(column.Name);
				return new XBaseFieldString(column.Name, column.Length);
			case XBaseColumnType.Number:
			case XBaseColumnType.Float:
				if (column.DecimalCount == 0 && type == typeof(int))
					return nullable ? new XBaseFieldNumberNull(column.Name, column.Length) : new XBaseFieldNumber(column.Name, column.Length);
				if (type == typeof(float) || type == typeof(double))
					return new XBaseFieldFloatNull(column.Name, column.Length, column.DecimalCount);
				return nullable ? new XBaseFieldDecimalNull(column.Name, column.Length, column.DecimalCount) : new XBaseFieldDecimal(column.Name, column.Length, column.DecimalCount);
			case XBaseColumnType.Integer:
				return new XBaseFieldInt32(column.Name, column.Length);
			case XBaseColumnType.Double:
			case XBaseColumnType.Binary when column.Length == 8 && type == typeof(double):
				return new XBaseFieldDouble(column.Name, column.Length, column.DecimalCount);
			case XBaseColumnType.Currency:
				return new XBaseFieldCurrency(column.Name, column.Length, column.DecimalCount);
			case XBaseColumnType.Date:
				return new XBaseFieldDate(column.Name, column.Length);
			case XBaseColumnType.DateTime:
				return new XBaseFieldDateTime(column.Name, column.Length);
			case XBaseColumnType.Logical:
				return nullable ? new XBaseFieldBooleanNull(column.Name, column.Length) : new XBaseFieldBoolean(column.Name, column.Length);
			case XBaseColumnType.Memo:
				return new XBaseFieldMemo(column.Name, column.Length, GetMemo());
			default:
				return new XBaseFieldBinary(column.Name, column.Length);
		}
	}

	private XBaseMemo GetMemo()
	{
		if (_memo is null)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(_filePath)) ?? ".";
			string stem = Path.GetFileNameWithoutExtension(_filePath);
			string? memoPath = Directory.EnumerateFiles(folder, stem + ".*")
				.FirstOrDefault(p => Path.GetExtension(p).Equals(".fpt", StringComparison.OrdinalIgnoreCase))
				?? Directory.EnumerateFiles(folder, stem + ".*")
				.FirstOrDefault(p => Path.GetExtension(p).Equals(".dbt", StringComparison.OrdinalIgnoreCase));
			if (memoPath is null)
				throw new XBaseFileFormatException($"Memo file for {_filePath} not found");
			_memo = new XBaseMemo(memoPath, _encoding);
		}
		return _memo;
	}

	public void Dispose()
	{
		_memo?.Dispose();
		_reader.Dispose();
	}
}
