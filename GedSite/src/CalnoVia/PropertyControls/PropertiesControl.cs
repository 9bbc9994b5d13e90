using System.Xml;

namespace CalnoVia.PropertyControls;

/// <summary>
/// The settings editor: on the left the definitions groups under the context's
/// <see cref="PropertiesContext.DefinitionsGroupKey"/> (every top-level group when that is empty),
/// on the right an editor for each setting of the chosen group, bound to the context's
/// <see cref="PropertiesContext.ParentElement"/>. The chosen group becomes the context's
/// DefinitionsGroupKey. The control for a setting follows its definition: enum, button, class
/// "boolean", "file" (or a file-name handler), "tree" (a tree of items), "key-list" (a list of
/// keys), else a line of text.
/// </summary>
public class PropertiesControl : UserControl
{
    private const string kBooleanClass = "boolean";
    private const string kFileClass = "file";
    private const string kTreeClass = "tree";
    private const string kColorClass = "color";
    private const string kKeyListClass = "key-list";

    private readonly SplitContainer _split;
    private readonly TreeView _groupTree;
    private readonly FlowLayoutPanel _panel;
    private readonly Dictionary<string, PropertyControl> _controls = new(StringComparer.Ordinal);
    private readonly HashSet<string> _changing = new(StringComparer.Ordinal);
    private PropertiesContext? _pc;
    private string _rootGroup = string.Empty;
    private string _group = string.Empty;
    private bool _loadingTree;

    public PropertiesControl()
    {
        _groupTree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        _groupTree.AfterSelect += (_, e) =>
        {
            if (!_loadingTree)
            {
                ShowGroup((string)e.Node.Tag);
            }
        };
        _panel = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            AutoScroll = true,
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false,
            Padding = new Padding(8),
        };
        _panel.Resize += (_, _) => SizeControls();
        _split = new SplitContainer { Dock = DockStyle.Fill };
        _split.Panel1.Controls.Add(_groupTree);
        _split.Panel2.Controls.Add(_panel);
        Controls.Add(_split);
    }

    /// <summary>
    /// Raised after a setting changed; a handler may replace the value, and the replaced value is
    /// stored.
    /// </summary>
    public event EventHandler<PropertyValueChangedEventArgs>? PropertyValueChanged;

    /// <summary>
    /// The key of the group shown.
    /// </summary>
    public string Group
    {
        get => _group;
        set
        {
            var node = FindNode(_groupTree.Nodes, value);
            if (node is not null && _groupTree.SelectedNode != node)
            {
                _groupTree.SelectedNode = node;
            }
            else
            {
                ShowGroup(value);
            }
        }
    }

    /// <summary>
    /// Selects the item in the tree of items of the group shown that holds it.
    /// </summary>
    public XmlElement Item
    {
        set
        {
            foreach (var tree in _controls.Values.OfType<PropertyControlTree>())
            {
                if (tree.SelectItem(value))
                {
                    break;
                }
            }
        }
    }

    public int SplitterDistance
    {
        get => _split.SplitterDistance;
        set
        {
            if (value > 0 && value < _split.Width)
            {
                _split.SplitterDistance = value;
            }
        }
    }

    /// <summary>
    /// The element the settings are read from and written to.
    /// </summary>
    internal XmlElement CurrentElement => _pc!.ParentElement;

    /// <summary>
    /// Shows the settings of the context and becomes its <see cref="PropertiesContext.PropertiesControl"/>.
    /// </summary>
    public void Initialize(PropertiesContext pc)
    {
        // The group shown becomes the context's DefinitionsGroupKey, so showing the same context
        // again starts from the group it was first shown with.
        if (!ReferenceEquals(pc, _pc))
        {
            _rootGroup = pc.DefinitionsGroupKey;
        }

        _pc = pc;
        pc.PropertiesControl = this;
        LoadGroupTree(GetRootGroups(_rootGroup));
        if (_groupTree.Nodes.Count == 1)
        {
            _groupTree.Nodes[0].ExpandAll();
        }

        _split.Panel1Collapsed = _groupTree.Nodes.Count == 1 && _groupTree.Nodes[0].Nodes.Count == 0;

        var key = _rootGroup;
        if (_groupTree.Nodes.Count > 0)
        {
            _loadingTree = true;
            _groupTree.SelectedNode = _groupTree.Nodes[0];
            _loadingTree = false;
            key = (string)_groupTree.Nodes[0].Tag;
        }

        ShowGroup(key);
    }

    /// <summary>
    /// Shows nothing.
    /// </summary>
    public void Clear()
    {
        _pc = null;
        _rootGroup = string.Empty;
        _group = string.Empty;
        LoadGroupTree([]);
        ClearControls();
    }

    /// <summary>
    /// Shows the group again from the element.
    /// </summary>
    public void RefreshGroup()
    {
        ShowGroup(_group);
    }

    /// <summary>
    /// Sets the value of a setting of the element, in its editor when it is shown, and raises
    /// <see cref="PropertyValueChanged"/>.
    /// </summary>
    public void SetPropertyValue(string key, string value)
    {
        if (_controls.TryGetValue(key, out var control) && !control.WritesElements)
        {
            control.PropertyValue = value;
        }
        else
        {
            ChangeValue(key, value, null);
        }
    }

    public string GetValueString(string key) => _pc!.File.GetValueString(CurrentElement, key);

    public bool GetValueBoolean(string key) => _pc!.File.GetValueBoolean(CurrentElement, key);

    /// <summary>
    /// The editor of the setting in the group shown, or null.
    /// </summary>
    public Control? GetControlByKey(string key)
    {
        return _controls.TryGetValue(key, out var control) ? control : null;
    }

    /// <summary>
    /// Opens an item in a property editor window; the changes are kept on OK and undone otherwise
    /// (a cancelled new item is removed; an edited one gets its saved contents back in place, so the
    /// tree's node still holds it). Returns the item when kept, else null.
    /// </summary>
    internal XmlElement? EditItem(XmlElement item, bool newItem)
    {
        var pc = _pc!.ShallowCopy();
        var kind = item.GetAttribute("k");
        var backup = (XmlElement)item.CloneNode(true);
        var changed = pc.File.Changed;
        pc.ParentElement = item;
        pc.DefinitionsGroupKey = kind;
        pc.DepthInTreeItem = _pc.DepthInTreeItem + 1;

        using var form = new FormPropertyEditor();
        var titleKey = newItem ? "ui.items-add-window-title" : "ui.items-edit-window-title";
        var title = pc.GetName(titleKey);
        form.Text = title == titleKey ? pc.GetName(kind) : string.Format(title, pc.GetName(kind));
        form.Initialize(pc, newItem);
        if (form.ShowDialog(FindForm()) == DialogResult.OK)
        {
            return item;
        }

        if (newItem)
        {
            item.ParentNode?.RemoveChild(item);
        }
        else
        {
            item.RemoveAll();
            foreach (XmlAttribute attribute in backup.Attributes)
            {
                item.SetAttribute(attribute.Name, attribute.Value);
            }

            while (backup.HasChildNodes)
            {
                item.AppendChild(backup.FirstChild!);
            }
        }

        pc.File.Changed = changed;
        return null;
    }

    private void ShowGroup(string key)
    {
        ClearControls();
        _group = key;
        if (_pc is null)
        {
            return;
        }

        _pc.DefinitionsGroupKey = key;
        if (!_pc.Definitions.Groups.TryGetValue(key, out var group))
        {
            return;
        }

        _panel.SuspendLayout();
        foreach (var definition in group.Members)
        {
            var control = NewControl(definition);
            if (control is null)
            {
                continue;
            }

            control.LoadValue(control.WritesElements ? string.Empty : _pc.File.GetValueString(CurrentElement, definition.Key));
            control.ValueCommitted += (_, _) => ChangeValue(control.Key, control.PropertyValue, control);
            _controls[definition.Key] = control;
            _panel.Controls.Add(control);
        }

        SizeControls();
        _panel.ResumeLayout();
    }

    private PropertyControl? NewControl(PropertyDefinition definition)
    {
        return definition switch
        {
            PropertyDefinitionGroup => null,
            PropertyDefinitionButton button => new PropertyControlButton(_pc!, button),
            PropertyDefinitionEnum enumeration => new PropertyControlEnum(_pc!, enumeration),
            _ when definition.Class == kBooleanClass => new PropertyControlBoolean(_pc!, definition),
            _ when definition.Class == kTreeClass => new PropertyControlTree(_pc!, definition, this),
            _ when definition.Class == kKeyListClass => new PropertyControlKeyList(_pc!, definition),
            _ when definition.Class == kFileClass || definition.FilenameHandlerClassName is not null => new PropertyControlFile(_pc!, definition),
            _ => new PropertyControlText(_pc!, definition),
        };
    }

    /// <summary>
    /// Stores the value, tells the handlers and stores the value they leave.
    /// </summary>
    private void ChangeValue(string key, string value, PropertyControl? control)
    {
        var file = _pc!.File;
        if (control is { WritesElements: true })
        {
            file.Changed = true;
        }
        else if (value.Length == 0 && control?.Definition.Class == kColorClass)
        {
            // A cleared colour is not set, so the theme's value or the default applies.
            if (file.GetValueElement(CurrentElement, key) is XmlElement element)
            {
                CurrentElement.RemoveChild(element);
                file.Changed = true;
            }
        }
        else
        {
            file.SetPropertyValue(CurrentElement, key, value);
        }

        if (!_changing.Add(key))
        {
            return;
        }

        try
        {
            var args = new PropertyValueChangedEventArgs(new PropertyValue(key, value));
            PropertyValueChanged?.Invoke(this, args);
            if (args.PropertyValue.Value != value && control is not { WritesElements: true })
            {
                file.SetPropertyValue(CurrentElement, key, args.PropertyValue.Value);
                control?.LoadValue(args.PropertyValue.Value);
            }
        }
        finally
        {
            _changing.Remove(key);
        }
    }

    private void ClearControls()
    {
        _controls.Clear();
        while (_panel.Controls.Count > 0)
        {
            var control = _panel.Controls[0];
            _panel.Controls.RemoveAt(0);
            control.Dispose();
        }
    }

    private void SizeControls()
    {
        int width = _panel.ClientSize.Width - _panel.Padding.Horizontal - SystemInformation.VerticalScrollBarWidth;
        foreach (Control control in _panel.Controls)
        {
            control.Width = Math.Max(width, 100);
        }
    }

    /// <summary>
    /// The group of the key, or every group that is neither an item nor held by another group.
    /// </summary>
    private IEnumerable<PropertyDefinitionGroup> GetRootGroups(string key)
    {
        var groups = _pc!.Definitions.Groups;
        if (key.Length > 0)
        {
            return groups.TryGetValue(key, out var group) ? [group] : [];
        }

        var held = new HashSet<string>(groups.Values.SelectMany(g => g.Members).OfType<PropertyDefinitionGroup>().Select(g => g.Key));
        return groups.Values.Where(g => !g.IsItem && !held.Contains(g.Key));
    }

    /// <summary>
    /// Fills the tree of groups; selections made by the tree while it changes show nothing.
    /// </summary>
    private void LoadGroupTree(IEnumerable<PropertyDefinitionGroup> groups)
    {
        _loadingTree = true;
        try
        {
            _groupTree.BeginUpdate();
            _groupTree.Nodes.Clear();
            foreach (var group in groups)
            {
                _groupTree.Nodes.Add(NewGroupNode(group));
            }

            _groupTree.EndUpdate();
        }
        finally
        {
            _loadingTree = false;
        }
    }

    private TreeNode NewGroupNode(PropertyDefinitionGroup group)
    {
        var node = new TreeNode(_pc!.GetName(group.Key)) { Tag = group.Key };
        foreach (var member in group.Members.OfType<PropertyDefinitionGroup>().Where(g => !g.IsItem))
        {
            node.Nodes.Add(NewGroupNode(member));
        }

        return node;
    }

    private static TreeNode? FindNode(TreeNodeCollection nodes, string key)
    {
        foreach (TreeNode node in nodes)
        {
            if ((string)node.Tag == key)
            {
                return node;
            }

            var found = FindNode(node.Nodes, key);
            if (found is not null)
            {
                return found;
            }
        }

        return null;
    }
}
