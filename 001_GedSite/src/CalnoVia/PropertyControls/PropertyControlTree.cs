namespace CalnoVia.PropertyControls;

/// <summary>
/// The tree of a property editor.
/// </summary>
public partial class PropertyControlTree : UserControl
{
    /// <summary>
    /// Whether list items show their full text as a tool tip; set from the user's settings.
    /// </summary>
    public static bool ShowListItemToolTips { get; set; } = true;
}
