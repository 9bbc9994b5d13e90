/*
 * Shows message boxes captioned with the application name: one overload picks the icon from a
 * severity level, the other takes an owner window, an icon and an optional caption.
 */
namespace CalnoVia.PropertyControls;

/// <summary>
/// Shows messages to the user in a message box captioned with the application name.
/// </summary>
public static class Messenger
{
    public enum MessageSeverity
    {
        Information,
        Warning,
        Error,
    }

    public static DialogResult ShowMsg(MessageSeverity severity, string message, MessageBoxButtons buttons = MessageBoxButtons.OK)
    {
        return MessageBox.Show(message, Utility.ApplicationInformation.ApplicationName, buttons, GetIcon(severity));
    }

    public static DialogResult ShowMsg(IWin32Window owner, MessageBoxIcon icon, string message, MessageBoxButtons buttons, string caption = "")
    {
        // An empty caption, which is the default, falls back to the application name.
        if (caption.Length == 0)
        {
            caption = Utility.ApplicationInformation.ApplicationName;
        }

        return MessageBox.Show(owner, message, caption, buttons, icon);
    }

    private static MessageBoxIcon GetIcon(MessageSeverity severity)
    {
        // Information is also the fallback for any value outside the three named ones, such as an
        // integer cast to the enum.
        return severity switch
        {
            MessageSeverity.Warning => MessageBoxIcon.Warning,
            MessageSeverity.Error => MessageBoxIcon.Error,
            _ => MessageBoxIcon.Information,
        };
    }
}
