using System.Xml;

namespace CalnoVia.Properties;

/// <summary>
/// Applies what the user answered in a wizard form to the settings.
/// </summary>
public interface IPropertyWizard
{
    /// <summary>
    /// The item the wizard made, to select in the editor, or null.
    /// </summary>
    XmlElement? TargetItem { get; }

    /// <summary>
    /// The definitions group the editor should show afterwards, or null to stay.
    /// </summary>
    string? TargetGroup { get; }

    void Apply(PropertiesContext context, XmlElement dataElement);
}

/// <summary>
/// Makes the wizard for the answers of a wizard form (the data element's key names the wizard).
/// </summary>
public interface IPropertyWizardFactory
{
    IPropertyWizard GetWizard(PropertiesContext context, XmlElement dataElement);
}
