namespace XBaseReader;

/// <summary>
/// Abstract base class for all dBASE III field types.
/// </summary>
/// <typeparam name="T">The type of the data the field contains.</typeparam>
public abstract class XBaseField<T> : IXBaseField, IXFieldInfo
{
	private readonly int _length;
	private string _name;
	private T? _value;

	/// <summary>
	/// Initializes a new instance of the <see cref="XBaseField&lt;T&gt;"/> class.
	/// </summary>
	/// <param name="name">The name of the field.</param>
	/// <param name="length">The length of the field in bytes.</param>
	/// <param name="expectedLength">The expected length of the field in bytes, or -1 to skip the check.</param>
	protected XBaseField(string name, int length, int expectedLength)
	{
		// Name is set before VerifyLength so the error message can name the field, for example
		// "Field AMT is 6 bytes, expected 8 bytes".
		Name = name;
		_length = length;
		if (expectedLength != -1)
			VerifyLength(expectedLength);
	}

	/// <summary>
	/// Returns the length of the data in bytes.
	/// </summary>
	public int Length => _length;

	/// <summary>
	/// Gets the name of the field.
	/// </summary>
	public string Name
	{
		get => _name;
		protected set => _name = value;
	}

	/// <summary>
	/// Parses the data contained in the binary reader
	/// </summary>
	/// <param name="byteReader">The binary reader positioned where the data resides.</param>
	public abstract void Read(IByteReader byteReader);

	/// <summary>
	/// A null value renders as an empty string.
	/// </summary>
	public override string ToString()
	{
		return Value?.ToString() ?? string.Empty;
	}

	/// <summary>
	/// Gets the field value.
	/// </summary>
	/// <value>The value.</value>
	public virtual T? Value { get => _value; protected set => _value = value; }

	/// <summary>
	/// Verifies the length of the field value is as expected.
	/// </summary>
	/// <param name="expectedLength">The expected length.</param>
	/// <exception cref="XBaseFileFormatException">
	/// Thrown if the length in the Xbase file doesn't match the expected length.
	/// </exception>
	protected void VerifyLength(int expectedLength)
	{
		if (Length != expectedLength)
			throw new XBaseFileFormatException($"Field {Name} is {Length} bytes, expected {expectedLength} bytes");
	}

	/// <summary>
	/// Gets a description of the field's name and length.
	/// </summary>
	/// <returns>The field's name and length.</returns>
	public string GetFieldInfo()
	{
		// For example, "Name=CITY Length=20".
		return $"Name={Name} Length={Length}";
	}
}
