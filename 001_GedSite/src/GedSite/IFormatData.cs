namespace GedSite;

/// <summary>
/// Shared by every record handed to a formatter.
/// </summary>
public interface IFormatData {

    FormatDataRecordType RecordType { get; }

    /// <summary>
    /// Defaults to false, so records that do not override this reuse the current container.
    /// </summary>
    bool OpenNewContainer { get; }
}
