namespace CalnoVia.WinForms;

/// <summary>
/// Helpers for Windows Forms controls.
/// </summary>
public static class WinFormsExtensions
{
    /// <summary>
    /// Returns the top-level form that holds the control.
    /// </summary>
    public static Form? GetOwnerForm(this Control control)
    {
        return control.TopLevelControl as Form ?? control.FindForm();
    }

    /// <summary>
    /// Lays out a panel of buttons at the bottom of a form: the buttons right-aligned in a row, in
    /// the order they were added.
    /// </summary>
    public static void BottomButtonPanel_Layout(object sender, LayoutEventArgs e)
    {
        if (sender is not Control panel)
        {
            return;
        }

        const int kGap = 6;
        int right = panel.ClientSize.Width - panel.Padding.Right;
        for (int i = panel.Controls.Count - 1; i >= 0; i--)
        {
            var button = panel.Controls[i];
            if (!button.Visible)
            {
                continue;
            }

            button.Top = (panel.ClientSize.Height - button.Height) / 2;
            button.Left = right - button.Width;
            right = button.Left - kGap;
        }
    }
}
