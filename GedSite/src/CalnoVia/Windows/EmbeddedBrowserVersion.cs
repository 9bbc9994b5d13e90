namespace CalnoVia.Windows;

/// <summary>
/// Chooses the engine of the embedded browser. The embedded browser is a separate runtime here, so
/// there is no per-program browser emulation setting to make.
/// </summary>
public static class EmbeddedBrowserVersion
{
    public enum Version
    {
        Default,
        AKA_Webview2,
    }

    public static void SetVersion(Version version, string? exeName)
    {
    }
}
