namespace CalnoVia.Properties;

/// <summary>
/// Checks a value typed into the property editor; created by class name with no arguments.
/// </summary>
public interface IPropertyValidator
{
    bool IsValid(string value);
}
