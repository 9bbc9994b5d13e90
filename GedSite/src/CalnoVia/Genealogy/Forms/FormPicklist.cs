/*
 * A modal dialog for picking one person from a Picklist. Initialize sets the window's words and
 * list columns from a PropertiesContext, then fills the list; each change to the filter box
 * refills it. OK is enabled only while a row is selected, and a double-click on a selected row
 * also accepts. When the form closes with OK, the ID stored in the selected row's Tag is copied
 * into SelectedId. Initialize must run before the dialog is shown; until then the list stays
 * empty.
 */
using System.Windows.Forms;
using CalnoVia.Properties;

namespace CalnoVia.Genealogy.Forms;

/// <summary>
/// Picks a person: a list of ID, name, birth and death with a filter on the name.
/// </summary>
public sealed class FormPicklist : Form
{
	private readonly TextBox _filter = new() { Dock = DockStyle.Fill };
	private readonly ListView _list = new()
	{
		Dock = DockStyle.Fill,
		View = View.Details,
		FullRowSelect = true,
		MultiSelect = false,
		HideSelection = false,
	};
	private readonly Button _ok = new() { DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
	private readonly Button _cancel = new() { DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
	private readonly Label _filterLabel = new() { AutoSize = true, Anchor = AnchorStyles.Left };
	/// <summary>
	/// Null until Initialize, so FillList does nothing before then.
	/// </summary>
	private Picklist? _picklist;

	public FormPicklist()
	{
		Size = new System.Drawing.Size(640, 480);
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AcceptButton = _ok;
		CancelButton = _cancel;

		TableLayoutPanel top = new() { Dock = DockStyle.Top, Height = 30, ColumnCount = 2 };
		top.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		top.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		top.Controls.Add(_filterLabel, 0, 0);
		top.Controls.Add(_filter, 1, 0);

		FlowLayoutPanel buttons = new() { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
		buttons.Controls.Add(_cancel);
		buttons.Controls.Add(_ok);

		// The fill-docked list goes in before the top and bottom panels, so it is laid out last
		// and takes only the space they leave.
		Controls.Add(_list);
		Controls.Add(top);
		Controls.Add(buttons);

		_filter.TextChanged += (s, e) => FillList();
		_list.SelectedIndexChanged += (s, e) => _ok.Enabled = _list.SelectedItems.Count > 0;
		_list.DoubleClick += (s, e) =>
		{
			if (_list.SelectedItems.Count > 0)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		};
		// Both the OK button and a double-click close with OK, so this single handler covers both.
		// Cancel leaves SelectedId unchanged.
		FormClosing += (s, e) =>
		{
			// The Tag holds the boxed int ID that FillList stored.
			if (DialogResult == DialogResult.OK && _list.SelectedItems.Count > 0)
				SelectedId = (int)_list.SelectedItems[0].Tag;
		};
	}

	/// <summary>
	/// The ID of the person picked, or null.
	/// </summary>
	public int? SelectedId { get; private set; }

	public void Initialize(PropertiesContext pc, Picklist picklist)
	{
		_picklist = picklist;
		Text = pc.GetName("ui.picklist-window-title");
		_filterLabel.Text = pc.GetName("ui.picklist-name-filter-label");
		_ok.Text = pc.GetName("ui.button-ok");
		_cancel.Text = pc.GetName("ui.button-cancel");
		_list.Columns.Add(pc.GetName("ui.picklist-id-column-label"), 60, HorizontalAlignment.Right);
		_list.Columns.Add(pc.GetName("ui.picklist-name-column-label"), 260);
		_list.Columns.Add(pc.GetName("ui.picklist-birth-column-label"), 130);
		_list.Columns.Add(pc.GetName("ui.picklist-death-column-label"), 130);
		FillList();
	}

	private void FillList()
	{
		if (_picklist == null)
			return;
		string filter = _filter.Text.Trim();
		_list.BeginUpdate();
		// Clearing the items also drops the selection, so OK is disabled again after each refill.
		_list.Items.Clear();
		foreach (PicklistItem item in _picklist.Items)
		{
			// An empty or all-blank filter shows every item. Otherwise the match is a substring
			// anywhere in the name, ignoring case: "ann" matches "Joanne".
			if (filter.Length > 0 && item.Name.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0)
				continue;
			ListViewItem row = new(new[] { item.ID.ToString(), item.Name, item.Birth, item.Death }) { Tag = item.ID };
			_list.Items.Add(row);
		}
		_list.EndUpdate();
		_ok.Enabled = _list.SelectedItems.Count > 0;
	}
}
