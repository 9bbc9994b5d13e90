namespace XBaseReader;

/// <summary>
/// The name and length of a field.
/// </summary>
public interface IXFieldInfo
{
	string Name { get; }

	int Length { get; }
}
