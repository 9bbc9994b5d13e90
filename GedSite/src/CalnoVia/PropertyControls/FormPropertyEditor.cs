using System.Drawing;

namespace CalnoVia.PropertyControls;

/// <summary>
/// A window with a settings editor over one element (an item, or a wizard's answers) and OK and
/// Cancel buttons. The dialog handler named by the group definition is told when the window
/// opens, when a value changes and when it closes, and may refuse OK.
/// </summary>
public class FormPropertyEditor : Form
{
    private readonly PropertiesControl _propertiesControl;
    private readonly MenuStrip _menuBar;
    private readonly Button _buttonOk;
    private readonly Button _buttonCancel;
    private IGroupDialogHandler? _handler;

    public FormPropertyEditor()
    {
        _menuBar = new MenuStrip { Visible = false };
        _menuBar.ItemAdded += (_, _) => _menuBar.Visible = true;
        MenuManager = new MenuManager(_menuBar);
        _propertiesControl = new PropertiesControl { Dock = DockStyle.Fill };

        _buttonOk = new Button { Text = "OK", Width = 90 };
        _buttonOk.Click += ButtonOk_Click;
        _buttonCancel = new Button { Text = "Cancel", Width = 90, DialogResult = DialogResult.Cancel };
        var buttons = new FlowLayoutPanel
        {
            Dock = DockStyle.Bottom,
            FlowDirection = FlowDirection.RightToLeft,
            Height = 40,
            Padding = new Padding(6),
        };
        buttons.Controls.Add(_buttonCancel);
        buttons.Controls.Add(_buttonOk);

        Controls.Add(_propertiesControl);
        Controls.Add(buttons);
        Controls.Add(_menuBar);
        MainMenuStrip = _menuBar;
        CancelButton = _buttonCancel;
        ClientSize = new Size(720, 520);
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }

    public MenuManager MenuManager { get; }

    public int SplitterDistance
    {
        get => _propertiesControl.SplitterDistance;
        set => _propertiesControl.SplitterDistance = value;
    }

    public void Initialize(PropertiesContext pc)
    {
        Initialize(pc, false);
    }

    /// <summary>
    /// Shows the settings of the context's element and group; the group's dialog handler is made
    /// for the group key and is told whether the item is new.
    /// </summary>
    public void Initialize(PropertiesContext pc, bool newItem)
    {
        var key = pc.DefinitionsGroupKey;
        var group = pc.Definitions[key] as PropertyDefinitionGroup;
        _handler = HandlerFactory.Create<IGroupDialogHandler>(group?.DialogHandlerClassName, pc, key, newItem);
        _propertiesControl.Initialize(pc);
        if (_handler is not null)
        {
            _propertiesControl.PropertyValueChanged += _handler.PropertyValueChanged;
        }

        _buttonOk.Text = GetName(pc, "ui.button-ok", _buttonOk.Text);
        _buttonCancel.Text = GetName(pc, "ui.button-cancel", _buttonCancel.Text);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        _handler?.DialogOpen();
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        _handler?.DialogClose(DialogResult == DialogResult.OK);
        base.OnFormClosed(e);
    }

    private void ButtonOk_Click(object? sender, EventArgs e)
    {
        if (_handler is null || _handler.CanSave())
        {
            DialogResult = DialogResult.OK;
        }
    }

    private static string GetName(PropertiesContext pc, string key, string fallback)
    {
        var name = pc.GetName(key);
        return name == key ? fallback : name;
    }
}
