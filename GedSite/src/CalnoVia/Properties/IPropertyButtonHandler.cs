namespace CalnoVia.Properties;

/// <summary>
/// Marks the handler of a button in the property editor. The editor creates it by the class name
/// the button definition gives, with a constructor taking (PropertiesContext context,
/// PropertyDefinitionButton button), and on a click calls its <c>Task ClickAsync(object sender)</c>
/// where it has one, else its <c>void Click(object sender)</c>; the sender is the button.
/// </summary>
public interface IPropertyButtonHandler
{
}
