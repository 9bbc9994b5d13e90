using System.ComponentModel;

namespace GedSite.Gedcom;

/// <summary>
/// Reads a GEDCOM file into the Database: the reader, then the converter.
/// </summary>
public static class GedcomLoader
{
	/// <summary>
	/// Loads the file with the character set of database.char-value (from-file, ansel, ascii, utf-8).
	/// A malformed line throws a <see cref="GedcomException"/> and leaves the Database as it was.
	/// </summary>
	public static GedcomConverter Load(string filePath, string charValue, ProgressChangedEventHandler? progressChanged = null)
	{
		GedcomReader reader = new GedcomReader();
		List<GedcomLine> records = reader.Read(filePath, charValue);
		GedcomConverter converter = new GedcomConverter(filePath);
		if (progressChanged != null)
			converter.ProgressChanged += progressChanged;
		converter.Convert(records);
		return converter;
	}

	/// <summary>
	/// True for a file the GEDCOM loader reads (.ged); anything else is a TMG project.
	/// </summary>
	public static bool IsGedcomFile(string filePath) => Path.GetExtension(filePath).Equals(".ged", StringComparison.OrdinalIgnoreCase);
}
