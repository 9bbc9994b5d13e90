namespace CalnoVia.PropertyControls;

/// <summary>
/// The menu bar of a property editor window, to which group handlers add their menus.
/// </summary>
public class MenuManager
{
    public MenuManager(MenuStrip menuBar)
    {
        MenuBar = menuBar;
    }

    public MenuStrip MenuBar { get; }

    public void AddMenu(ToolStripMenuItem item)
    {
        MenuBar.Items.Add(item);
    }
}
