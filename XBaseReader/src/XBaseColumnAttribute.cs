namespace XBaseReader;

/// <summary>
/// Class to hold configuration information for mapping Xbase (.DBF) fields to class properties
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class XBaseColumnAttribute : Attribute
{
	/// <summary>
	/// ConvertNulls is true unless a property sets ConvertNulls = false explicitly; Field and Index
	/// must always be given.
	/// </summary>
	public XBaseColumnAttribute()
	{
		ConvertNulls = true;
	}

	/// <summary>
	/// Gets the name of the field.
	/// </summary>
	/// <value>The name of the field.</value>
	public required string Field { get; init; }

	/// <summary>
	/// Gets the index of the field
	/// </summary>
	/// <value>The index of the field.</value>
	public required int Index { get; init; }

	/// <summary>
	/// Gets or sets whether to convert null or DBNull values in Xbase fields into class properties. If false, will throw an exception.
	/// </summary>
	/// <value>if <c>true</c> [convert nulls].</value>
	public bool ConvertNulls { get; init; }
}
