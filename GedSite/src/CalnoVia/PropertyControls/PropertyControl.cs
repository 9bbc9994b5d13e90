using System.Globalization;
using System.Reflection;
using System.Xml;
using CalnoVia.Utility;

namespace CalnoVia.PropertyControls;

/// <summary>
/// The editor of one setting in a <see cref="PropertiesControl"/>: its name above the control that
/// edits the value. Setting <see cref="PropertyValue"/> shows the value and stores it as if the
/// user had entered it.
/// </summary>
public abstract class PropertyControl : UserControl
{
    private bool _loading;

    protected PropertyControl(PropertiesContext pc, PropertyDefinition definition)
    {
        Context = pc;
        Definition = definition;
        Key = definition.Key;
        Padding = new Padding(0, 2, 0, 6);
        Label = new Label
        {
            AutoSize = true,
            Dock = DockStyle.Top,
            Text = pc.GetName(definition.Key),
        };
    }

    public string Key { get; }

    public PropertyDefinition Definition { get; }

    protected PropertiesContext Context { get; }

    protected Label Label { get; }

    /// <summary>
    /// True for a control that writes its value as elements under the setting's element (a tree of
    /// items, a list of keys) itself; no "v" value is stored for it.
    /// </summary>
    public virtual bool WritesElements => false;

    /// <summary>
    /// Raised when the value changed through the control or <see cref="PropertyValue"/>.
    /// </summary>
    public event EventHandler? ValueCommitted;

    public string PropertyValue
    {
        get => GetValue();
        set
        {
            LoadValue(value);
            Commit();
        }
    }

    /// <summary>
    /// Shows the stored value without storing it again.
    /// </summary>
    public void LoadValue(string value)
    {
        _loading = true;
        try
        {
            SetValue(value ?? string.Empty);
        }
        finally
        {
            _loading = false;
        }
    }

    protected abstract string GetValue();

    protected abstract void SetValue(string value);

    /// <summary>
    /// Tells the owner the value changed, unless the value is only being shown.
    /// </summary>
    protected void Commit()
    {
        if (!_loading)
        {
            ValueCommitted?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Lays out the name label above the editing control.
    /// </summary>
    protected void AddEditor(Control editor, int height)
    {
        editor.Dock = DockStyle.Top;
        Controls.Add(editor);
        Controls.Add(Label);
        Height = Label.PreferredHeight + height + Padding.Vertical;
    }
}

/// <summary>
/// A line of text (also numbers, colours and the like), stored when the user leaves the box or
/// presses Enter. A validator named by the definition can refuse the text, which is then undone; a
/// setting of class "int" takes whole numbers only.
/// </summary>
public class PropertyControlText : PropertyControl
{
    private const string kIntClass = "int";

    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private readonly TextBox _textBox;
    private readonly IPropertyValidator? _validator;
    private string _committed = string.Empty;

    public PropertyControlText(PropertiesContext pc, PropertyDefinition definition)
        : base(pc, definition)
    {
        _validator = HandlerFactory.Create<IPropertyValidator>(definition.ValidatorClassName);
        _textBox = new TextBox();
        _textBox.Leave += (_, _) => CommitText();
        _textBox.KeyDown += (_, e) =>
        {
            if (e.KeyCode == Keys.Enter)
            {
                CommitText();
            }
        };
        AddEditor(_textBox, _textBox.PreferredHeight);
    }

    protected override string GetValue() => _textBox.Text;

    protected override void SetValue(string value)
    {
        _committed = value;
        _textBox.Text = value;
    }

    private void CommitText()
    {
        if (_textBox.Text == _committed)
        {
            return;
        }

        if ((_validator is not null && !_validator.IsValid(_textBox.Text))
            || (Definition.Class == kIntClass && !int.TryParse(_textBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)))
        {
            log.Info("Value '{0}' refused for {1}", _textBox.Text, Key);
            _textBox.Text = _committed;
            return;
        }

        _committed = _textBox.Text;
        Commit();
    }
}

/// <summary>
/// A yes/no setting, stored as "1" or "0".
/// </summary>
public class PropertyControlBoolean : PropertyControl
{
    private readonly CheckBox _checkBox;

    public PropertyControlBoolean(PropertiesContext pc, PropertyDefinition definition)
        : base(pc, definition)
    {
        _checkBox = new CheckBox { Text = Label.Text, AutoSize = true, Dock = DockStyle.Top };
        _checkBox.CheckedChanged += (_, _) => Commit();
        Controls.Add(_checkBox);
        Height = _checkBox.PreferredSize.Height + Padding.Vertical;
    }

    protected override string GetValue() => _checkBox.Checked ? "1" : "0";

    protected override void SetValue(string value) => _checkBox.Checked = value == "1";
}

/// <summary>
/// One of the values the definition lists, shown by display name and stored by key.
/// </summary>
public class PropertyControlEnum : PropertyControl
{
    private readonly ComboBox _comboBox;
    private readonly List<string> _keys = [];

    public PropertyControlEnum(PropertiesContext pc, PropertyDefinitionEnum definition)
        : base(pc, definition)
    {
        _comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        foreach (var value in definition.Values)
        {
            _keys.Add(value.Key);
            _comboBox.Items.Add(value.Value);
        }

        _comboBox.SelectedIndexChanged += (_, _) => Commit();
        AddEditor(_comboBox, _comboBox.PreferredHeight);
    }

    protected override string GetValue() => _comboBox.SelectedIndex >= 0 ? _keys[_comboBox.SelectedIndex] : string.Empty;

    protected override void SetValue(string value) => _comboBox.SelectedIndex = _keys.IndexOf(value);
}

/// <summary>
/// A file path with a button to choose the file. A file-name handler named by the definition
/// checks the chosen file, whose name is then stored.
/// </summary>
public class PropertyControlFile : PropertyControl
{
    private readonly TextBox _textBox;
    private readonly IPropertyFilenameHandler? _filenameHandler;

    public PropertyControlFile(PropertiesContext pc, PropertyDefinition definition)
        : base(pc, definition)
    {
        _filenameHandler = HandlerFactory.Create<IPropertyFilenameHandler>(definition.FilenameHandlerClassName);
        var panel = new Panel { Height = 24 };
        var button = new Button { Text = "...", Width = 32, Dock = DockStyle.Right };
        button.Click += (_, _) => ChooseFile();
        _textBox = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        panel.Controls.Add(_textBox);
        panel.Controls.Add(button);
        AddEditor(panel, panel.Height);
    }

    protected override string GetValue() => _textBox.Text;

    protected override void SetValue(string value) => _textBox.Text = value;

    private void ChooseFile()
    {
        using var dialog = new OpenFileDialog { Title = Label.Text };
        if (_textBox.Text.Length > 0)
        {
            dialog.FileName = _textBox.Text;
        }

        if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
        {
            return;
        }

        // A file-name handler checks the chosen file: a file it gives no name is refused, and the
        // file's name, which the readers use, is stored.
        if (_filenameHandler is null)
        {
            PropertyValue = dialog.FileName;
        }
        else if (_filenameHandler.Transform(dialog.FileName).Length > 0)
        {
            PropertyValue = Path.GetFileName(dialog.FileName);
        }
    }
}

/// <summary>
/// A button whose handler is named by the definition. A click calls the handler's
/// <c>ClickAsync(object)</c> where it has one, else its <c>Click(object)</c>.
/// </summary>
public class PropertyControlButton : PropertyControl
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private readonly IPropertyButtonHandler? _handler;

    public PropertyControlButton(PropertiesContext pc, PropertyDefinitionButton definition)
        : base(pc, definition)
    {
        _handler = HandlerFactory.Create<IPropertyButtonHandler>(definition.HandlerClassName, pc, definition);
        var button = new Button { Text = Label.Text, AutoSize = true, Dock = DockStyle.Left };
        button.Click += Button_Click;
        var panel = new Panel { Height = button.PreferredSize.Height };
        panel.Controls.Add(button);
        Controls.Add(panel);
        panel.Dock = DockStyle.Top;
        Height = panel.Height + Padding.Vertical;
    }

    protected override string GetValue() => string.Empty;

    protected override void SetValue(string value)
    {
    }

    private async void Button_Click(object? sender, EventArgs e)
    {
        if (_handler is null)
        {
            return;
        }

        try
        {
            var clickAsync = _handler.GetType().GetMethod("ClickAsync", [typeof(object)]);
            if (clickAsync is not null)
            {
                await (Task)clickAsync.Invoke(_handler, [sender!])!;
            }
            else
            {
                _handler.GetType().GetMethod("Click", [typeof(object)])?.Invoke(_handler, [sender!]);
            }
        }
        catch (Exception ex)
        {
            var error = ex is TargetInvocationException { InnerException: not null } ? ex.InnerException! : ex;
            log.Error("Button {0} failed: {1}", Key, error);
            Messenger.ShowMsg(Messenger.MessageSeverity.Error, error.Message);
        }
    }
}

/// <summary>
/// A list of keys, held as &lt;item k="..."/&gt; children of the setting's element, which this
/// control writes itself. The choices are the data list named by the definition's "list"
/// attribute, shown by name and stored by key. In the "tag-types" list a name that is not among
/// the choices (no data loaded, or a type the data lacks) can be typed, and is stored as the key
/// the readers compare (<see cref="Genealogy.GenTagType.GetKeyFromName"/>).
/// </summary>
public class PropertyControlKeyList : PropertyControl
{
    private const string kTagTypesList = "tag-types";

    private readonly ListBox _listBox;
    private readonly ComboBox _comboBox;
    private readonly List<IPropertySourceListItem> _choices;
    private readonly List<string> _keys = [];

    public PropertyControlKeyList(PropertiesContext pc, PropertyDefinition definition)
        : base(pc, definition)
    {
        _choices = pc.GetDataList(definition.Attributes["list"] ?? string.Empty);
        _listBox = new ListBox { Height = 80, Dock = DockStyle.Fill };
        _comboBox = new ComboBox
        {
            Dock = DockStyle.Fill,
            DropDownStyle = definition.Attributes["list"] == kTagTypesList ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList,
        };
        _comboBox.Items.AddRange(_choices.Select(c => c.Name).ToArray<object>());
        var add = new Button { Text = pc.GetName("ui.keys-add"), AutoSize = true, Dock = DockStyle.Right };
        add.Click += (_, _) => AddKey();
        var remove = new Button { Text = pc.GetName("ui.items-delete"), AutoSize = true, Dock = DockStyle.Right };
        remove.Click += (_, _) => RemoveKey();
        var row = new Panel { Height = _comboBox.PreferredHeight + 4, Dock = DockStyle.Bottom };
        row.Controls.AddRange([_comboBox, add, remove]);
        var panel = new Panel { Height = _listBox.Height + row.Height };
        panel.Controls.AddRange([_listBox, row]);
        AddEditor(panel, panel.Height);
    }

    public override bool WritesElements => true;

    protected override string GetValue() => string.Join(",", _keys);

    /// <summary>
    /// Shows the items of the setting's element; the value given is not used.
    /// </summary>
    protected override void SetValue(string value)
    {
        _keys.Clear();
        var element = Context.File.GetValueElement(Context.ParentElement, Key);
        if (element is not null)
        {
            _keys.AddRange(element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "item").Select(e => e.GetAttribute("k")));
        }

        ShowKeys();
    }

    /// <summary>
    /// Adds the key of the chosen or typed name at the end of the list, once.
    /// </summary>
    private void AddKey()
    {
        var name = _comboBox.Text.Trim();
        var key = _choices.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))?.Key
            ?? (name.Length > 0 && _comboBox.DropDownStyle == ComboBoxStyle.DropDown ? Genealogy.GenTagType.GetKeyFromName(name) : null);
        if (key is not null && !_keys.Contains(key, StringComparer.OrdinalIgnoreCase))
        {
            _keys.Add(key);
            WriteKeys();
        }
    }

    private void RemoveKey()
    {
        if (_listBox.SelectedIndex >= 0)
        {
            _keys.RemoveAt(_listBox.SelectedIndex);
            WriteKeys();
        }
    }

    /// <summary>
    /// Writes the keys as the items of the setting's element, made when missing, and shows them.
    /// </summary>
    private void WriteKeys()
    {
        Context.File.SetPropertyValue(Context.ParentElement, Key, string.Empty);
        var element = Context.File.GetValueElement(Context.ParentElement, Key)!;
        foreach (var item in element.SelectNodes("item")!.Cast<XmlNode>().ToList())
        {
            element.RemoveChild(item);
        }

        foreach (var key in _keys)
        {
            element.AppendChild(new ItemElement(element.OwnerDocument, key).Element);
        }

        ShowKeys();
        Commit();
    }

    private void ShowKeys()
    {
        _listBox.Items.Clear();
        _listBox.Items.AddRange(_keys.Select(k => _choices.FirstOrDefault(c => string.Equals(c.Key, k, StringComparison.OrdinalIgnoreCase))?.Name ?? k).ToArray<object>());
    }
}
