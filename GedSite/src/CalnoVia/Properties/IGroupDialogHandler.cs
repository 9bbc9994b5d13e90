namespace CalnoVia.Properties;

/// <summary>
/// Hooks of one definitions group into the property editor dialog that edits an item of that group.
/// The editor creates the handler by the class name the group definition gives, with a constructor
/// taking (PropertiesContext context, string key, bool newItem).
/// </summary>
public interface IGroupDialogHandler
{
    /// <summary>
    /// Whether the item may be saved as it stands.
    /// </summary>
    bool CanSave();

    /// <summary>
    /// Called when the dialog has opened; the handler may add menus to it.
    /// </summary>
    void DialogOpen();

    /// <summary>
    /// Called after a value changed in the dialog; the handler may rewrite the value.
    /// </summary>
    void PropertyValueChanged(object sender, PropertyValueChangedEventArgs e);

    /// <summary>
    /// Called when the dialog closes, saving or not.
    /// </summary>
    void DialogClose(bool saving);
}
