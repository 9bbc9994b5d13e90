namespace CalnoVia.Properties;

/// <summary>
/// Turns a file chosen in the property editor into the value to store; created by class name with
/// no arguments.
/// </summary>
public interface IPropertyFilenameHandler
{
    /// <summary>
    /// Returns the value to store for the file, or "" to reject the file.
    /// </summary>
    string Transform(string filepath);
}
