using System.Xml;

namespace CalnoVia.PropertyControls;

/// <summary>
/// A setting whose value is a tree of items: the item elements held by the setting's element, each
/// an element whose key is an item group of the definitions, with the items nested in it. Items are
/// added, edited (in a property editor window over a copy, kept on OK), removed and moved. The
/// definition's "items" attribute lists the kinds that can be added (by default every item group).
/// </summary>
public partial class PropertyControlTree : PropertyControl
{
    private const string kTitleKey = "item.title";

    private readonly TreeView _tree;
    private readonly ContextMenuStrip _addMenu;
    private readonly Button _buttonEdit;
    private readonly Button _buttonRemove;
    private readonly Button _buttonUp;
    private readonly Button _buttonDown;
    private readonly PropertiesControl _owner;

    public PropertyControlTree(PropertiesContext pc, PropertyDefinition definition, PropertiesControl owner)
        : base(pc, definition)
    {
        _owner = owner;
        _tree = new TreeView { HideSelection = false, ShowNodeToolTips = ShowListItemToolTips };
        _tree.AfterSelect += (_, _) => UpdateButtons();
        _tree.NodeMouseDoubleClick += (_, e) => EditItem(e.Node);

        _addMenu = new ContextMenuStrip();
        foreach (var kind in GetItemKinds())
        {
            var menuItem = new ToolStripMenuItem(pc.GetName(kind)) { Tag = kind };
            menuItem.Click += (_, _) => AddItem((string)menuItem.Tag);
            _addMenu.Items.Add(menuItem);
        }

        var buttons = new FlowLayoutPanel { Height = 30, FlowDirection = FlowDirection.LeftToRight, WrapContents = false };
        var buttonAdd = NewButton(buttons, "ui.items-add", "+");
        buttonAdd.Click += (_, _) => _addMenu.Show(buttonAdd, 0, buttonAdd.Height);
        buttonAdd.Enabled = _addMenu.Items.Count > 0;
        _buttonEdit = NewButton(buttons, "ui.items-edit", "...");
        _buttonEdit.Click += (_, _) => EditItem(_tree.SelectedNode);
        _buttonRemove = NewButton(buttons, "ui.items-delete", "-");
        _buttonRemove.Click += (_, _) => RemoveItem(_tree.SelectedNode);
        _buttonUp = NewButton(buttons, "ui.items-move-up", "^");
        _buttonUp.Click += (_, _) => MoveItem(_tree.SelectedNode, -1);
        _buttonDown = NewButton(buttons, "ui.items-move-down", "v");
        _buttonDown.Click += (_, _) => MoveItem(_tree.SelectedNode, 1);

        var panel = new Panel { Height = 240 };
        _tree.Dock = DockStyle.Fill;
        buttons.Dock = DockStyle.Bottom;
        panel.Controls.Add(_tree);
        panel.Controls.Add(buttons);
        AddEditor(panel, panel.Height);
        UpdateButtons();
    }

    public override bool WritesElements => true;

    /// <summary>
    /// Whether list items show their full text as a tool tip; set from the user's settings.
    /// </summary>
    public static bool ShowListItemToolTips { get; set; } = true;

    /// <summary>
    /// The element holding the items; null until an item is added.
    /// </summary>
    private XmlElement? ValueElement => Context.File.GetValueElement(_owner.CurrentElement, Key);

    /// <summary>
    /// Adds a new item of that kind under the selected item, or the nearest item above it, that can
    /// hold that kind, else at the end of the tree, and opens it for editing; the editor removes a
    /// cancelled new item again.
    /// </summary>
    public void AddItem(string itemKey)
    {
        var valueElement = ValueElement;
        if (valueElement is null)
        {
            Context.File.SetPropertyValue(_owner.CurrentElement, Key, string.Empty);
            valueElement = ValueElement!;
        }

        var parent = valueElement;
        for (var node = _tree.SelectedNode; node is not null; node = node.Parent)
        {
            if (node.Tag is XmlElement selected && CanHold(selected, itemKey))
            {
                parent = selected;
                break;
            }
        }

        var item = parent.OwnerDocument.CreateElement("p");
        item.SetAttribute("k", itemKey);
        item.SetAttribute("v", string.Empty);
        parent.AppendChild(item);
        Context.File.EnableItems(item);
        WriteDefaults(item, Context.Definitions.GetGroup(itemKey));

        var edited = _owner.EditItem(item, true);
        LoadTree(edited);
        if (edited is not null)
        {
            Commit();
        }
    }

    /// <summary>
    /// Selects the node of the item, if the tree holds it.
    /// </summary>
    public bool SelectItem(XmlElement item)
    {
        var node = FindNode(_tree.Nodes, item);
        if (node is not null)
        {
            _tree.SelectedNode = node;
        }

        return node is not null;
    }

    /// <summary>
    /// Writes the defaults that the item's window shows, of its settings and of its groups that are
    /// not items, into the new item, since some readers take no default.
    /// </summary>
    private void WriteDefaults(XmlElement item, PropertyDefinitionGroup group)
    {
        foreach (var member in group.Members)
        {
            if (member is PropertyDefinitionGroup subGroup)
            {
                if (!subGroup.IsItem)
                {
                    WriteDefaults(item, subGroup);
                }
            }
            else if (member.DefaultValue.Length > 0 && Context.File.GetValueElement(item, member.Key) is null)
            {
                Context.File.SetPropertyValue(item, member.Key, member.DefaultValue);
            }
        }
    }

    protected override string GetValue() => string.Empty;

    protected override void SetValue(string value) => LoadTree(null);

    private void LoadTree(XmlElement? select)
    {
        _tree.BeginUpdate();
        _tree.Nodes.Clear();
        var valueElement = ValueElement;
        if (valueElement is not null)
        {
            AddNodes(_tree.Nodes, valueElement);
        }

        _tree.ExpandAll();
        _tree.EndUpdate();
        if (select is not null)
        {
            SelectItem(select);
        }

        UpdateButtons();
    }

    private void AddNodes(TreeNodeCollection nodes, XmlElement parent)
    {
        foreach (XmlNode child in parent.ChildNodes)
        {
            if (child is XmlElement item && Context.Definitions.IsDefinitionGroupItem(item.GetAttribute("k")))
            {
                var text = Context.GetName(item.GetAttribute("k"));
                var title = Context.File.GetValueString(item, kTitleKey, false);
                if (title.Length > 0)
                {
                    text = title + " (" + text + ")";
                }

                var node = new TreeNode(text) { Tag = item, ToolTipText = text };
                nodes.Add(node);
                AddNodes(node.Nodes, item);
            }
        }
    }

    private void EditItem(TreeNode? node)
    {
        if (node?.Tag is XmlElement item)
        {
            var edited = _owner.EditItem(item, false);
            if (edited is not null)
            {
                LoadTree(edited);
                Commit();
            }
        }
    }

    private void RemoveItem(TreeNode? node)
    {
        if (node?.Tag is XmlElement item)
        {
            var sibling = (node.NextNode ?? node.PrevNode ?? node.Parent)?.Tag as XmlElement;
            item.ParentNode!.RemoveChild(item);
            LoadTree(sibling);
            Commit();
        }
    }

    private void MoveItem(TreeNode? node, int direction)
    {
        var other = direction < 0 ? node?.PrevNode : node?.NextNode;
        if (node?.Tag is XmlElement item && other?.Tag is XmlElement otherItem)
        {
            var parent = item.ParentNode!;
            parent.RemoveChild(item);
            if (direction < 0)
            {
                parent.InsertBefore(item, otherItem);
            }
            else
            {
                parent.InsertAfter(item, otherItem);
            }

            LoadTree(item);
            Commit();
        }
    }

    private void UpdateButtons()
    {
        var node = _tree.SelectedNode;
        _buttonEdit.Enabled = node is not null;
        _buttonRemove.Enabled = node is not null;
        _buttonUp.Enabled = node?.PrevNode is not null;
        _buttonDown.Enabled = node?.NextNode is not null;
    }

    /// <summary>
    /// The item kinds the definition lists, or every item group.
    /// </summary>
    private IEnumerable<string> GetItemKinds()
    {
        var kinds = Definition.Attributes["items"];
        if (!string.IsNullOrEmpty(kinds))
        {
            return kinds!.Split([' ', ','], StringSplitOptions.RemoveEmptyEntries);
        }

        return Context.Definitions.Groups.Values.Where(g => g.IsItem).Select(g => g.Key);
    }

    /// <summary>
    /// True when the item's group lists the kind among the items it holds ("items" attribute).
    /// </summary>
    private bool CanHold(XmlElement item, string itemKey)
    {
        var group = Context.Definitions[item.GetAttribute("k")];
        var kinds = group?.Attributes["items"];
        return !string.IsNullOrEmpty(kinds) && kinds!.Split([' ', ','], StringSplitOptions.RemoveEmptyEntries).Contains(itemKey);
    }

    private static TreeNode? FindNode(TreeNodeCollection nodes, XmlElement item)
    {
        foreach (TreeNode node in nodes)
        {
            if (node.Tag == item)
            {
                return node;
            }

            var found = FindNode(node.Nodes, item);
            if (found is not null)
            {
                return found;
            }
        }

        return null;
    }

    private Button NewButton(Control parent, string nameKey, string fallback)
    {
        var text = Context.GetName(nameKey);
        var button = new Button { Text = text == nameKey ? fallback : text, AutoSize = true };
        parent.Controls.Add(button);
        return button;
    }
}
