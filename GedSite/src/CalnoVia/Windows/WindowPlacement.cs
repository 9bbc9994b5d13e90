/*
 * Converts a form's placement to "x,y,width,height,state" text and back; SetPlacement reads what
 * GetPlacement writes, and any text it cannot read leaves the form unchanged.
 */
using System.Drawing;
using System.Globalization;

namespace CalnoVia.Windows;

/// <summary>
/// Saves and restores where a window is, as text kept in the user's settings: the normal bounds
/// and the window state ("x,y,width,height,state").
/// </summary>
public static class WindowPlacement
{
    public static string GetPlacement(IntPtr handle)
    {
        if (Control.FromHandle(handle) is not Form form)
        {
            return string.Empty;
        }

        // When minimized or maximized, Bounds is not the normal size, so RestoreBounds gives it.
        var bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
        // A minimized window is saved as Normal, so it never reopens minimized.
        var state = form.WindowState == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
        return string.Join(",", bounds.X, bounds.Y, bounds.Width, bounds.Height, (int)state);
    }

    public static void SetPlacement(IntPtr handle, string placement)
    {
        if (Control.FromHandle(handle) is not Form form)
        {
            return;
        }

        var parts = placement.Split(',');
        var values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
            {
                return;
            }
        }

        // For example, "100,50,0,600,2" fails here, as would a fourth or sixth part.
        if (values.Length != 5 || values[2] <= 0 || values[3] <= 0)
        {
            return;
        }

        form.StartPosition = FormStartPosition.Manual;
        // Bounds are set in Normal state so they become the restore bounds, then maximizing goes
        // over them.
        form.WindowState = FormWindowState.Normal;
        form.Bounds = new Rectangle(values[0], values[1], values[2], values[3]);
        if (values[4] == (int)FormWindowState.Maximized)
        {
            form.WindowState = FormWindowState.Maximized;
        }
    }
}
