namespace GedSite.Gedcom;

/// <summary>
/// One GEDCOM line with the lines below it; CONT and CONC lines are already joined to the value.
/// </summary>
public sealed class GedcomLine
{
	public GedcomLine(int level, string? xref, string tag, string value, int lineNumber)
	{
		Level = level;
		XRef = xref;
		Tag = tag;
		Value = value;
		LineNumber = lineNumber;
	}

	public int Level { get; }

	/// <summary>
	/// The record's cross-reference ID with its @ signs ("@I1@"), or null.
	/// </summary>
	public string? XRef { get; }

	/// <summary>
	/// The tag in upper case.
	/// </summary>
	public string Tag { get; }

	public string Value { get; set; }

	/// <summary>
	/// The line's number in the file, from 1.
	/// </summary>
	public int LineNumber { get; }

	public List<GedcomLine> Children { get; } = new();

	/// <summary>
	/// The value is a pointer to a record ("@S1@").
	/// </summary>
	public bool IsPointer => Value.Length > 2 && Value[0] == '@' && Value[Value.Length - 1] == '@' && Value.IndexOf('@', 1) == Value.Length - 1;

	public GedcomLine? Child(string tag) => Children.FirstOrDefault(c => c.Tag == tag);

	public IEnumerable<GedcomLine> ChildrenOf(string tag) => Children.Where(c => c.Tag == tag);

	/// <summary>
	/// The value of the first line below with the tag, or "".
	/// </summary>
	public string ChildValue(string tag) => Child(tag)?.Value ?? string.Empty;

	public override string ToString() => $"{Level} {XRef} {Tag} {Value}".Replace("  ", " ");
}

/// <summary>
/// A line of a GEDCOM file that is not a GEDCOM line.
/// </summary>
public sealed class GedcomException : Exception
{
	public GedcomException(string filePath, int lineNumber, string message)
		: base($"{Path.GetFileName(filePath)}, line {lineNumber}: {message}")
	{
		FilePath = filePath;
		LineNumber = lineNumber;
	}

	public string FilePath { get; }

	public int LineNumber { get; }
}
