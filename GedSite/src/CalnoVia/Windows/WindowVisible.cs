using System.Drawing;

namespace CalnoVia.Windows;

/// <summary>
/// Keeps a window where the user can see it.
/// </summary>
public static class WindowVisible
{
    /// <summary>
    /// Moves a normal window back onto a screen when fewer than <paramref name="minX"/> by
    /// <paramref name="minY"/> pixels of it are on any screen.
    /// </summary>
    public static void EnsureVisible(Form form, int minX, int minY)
    {
        if (form.WindowState != FormWindowState.Normal)
        {
            return;
        }

        var bounds = form.Bounds;
        foreach (var screen in Screen.AllScreens)
        {
            var visible = Rectangle.Intersect(screen.WorkingArea, bounds);
            if (visible.Width >= minX && visible.Height >= minY)
            {
                return;
            }
        }

        var area = Screen.FromRectangle(bounds).WorkingArea;
        int x = Math.Max(area.Left, Math.Min(bounds.Left, area.Right - Math.Min(bounds.Width, area.Width)));
        int y = Math.Max(area.Top, Math.Min(bounds.Top, area.Bottom - Math.Min(bounds.Height, area.Height)));
        form.Location = new Point(x, y);
    }
}
