namespace GedSite;

/// <summary>
/// Shared by every record handed to a formatter.
/// </summary>
public interface IFormatData {

    FormatDataRecordType RecordType { get; }

    /// <summary>
    /// True when the record opens a new container; false reuses the current one.
    /// </summary>
    bool OpenNewContainer { get; }
}
