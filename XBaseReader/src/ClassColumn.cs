using System.Reflection;

namespace XBaseReader;

/// <summary>
/// Represents a column (property) of a target record class.
/// </summary>
public sealed class ClassColumn
{
	public readonly bool ConvertNulls;
	public readonly string Field;
	public readonly int Index;
	public readonly string Property;

	/// <summary>
	/// Initializes a new instance of the <see cref="ClassColumn"/> class.
	/// </summary>
	/// <param name="property">The class property information.</param>
	/// <param name="xbColumnAttribute">The XBaseColumn attribute data.</param>
	public ClassColumn(PropertyInfo property, XBaseColumnAttribute xbColumnAttribute)
	{
		Field = xbColumnAttribute.Field;
		Index = xbColumnAttribute.Index;
		Property = property.Name;
		ConvertNulls = xbColumnAttribute.ConvertNulls;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ClassColumn"/> class.
	/// </summary>
	/// <param name="field">The name of the XBase field.</param>
	/// <param name="index">The position of the XBase field in the XBase table.</param>
	/// <param name="property">The name of the class property that receives the data.</param>
	/// <param name="convertNulls">Whether to convert null or DBNull field values</param>
	public ClassColumn(string field, int index, string property, bool convertNulls)
	{
		Field = field;
		Index = index;
		Property = property;
		ConvertNulls = convertNulls;
	}
}
