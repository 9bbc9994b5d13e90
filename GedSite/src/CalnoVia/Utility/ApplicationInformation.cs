namespace CalnoVia.Utility;

/// <summary>
/// Facts about the running application, set once at start-up and read by every part. The
/// defaults hold when start-up could not set a value.
/// </summary>
public static class ApplicationInformation
{
    /// <summary>
    /// A short code for the application ("GS").
    /// </summary>
    public static string ApplicationCode { get; set; } = string.Empty;

    /// <summary>
    /// The key that names the application and its major version ("GedSite 5").
    /// </summary>
    public static string ApplicationKey { get; set; } = string.Empty;

    /// <summary>
    /// The product name, used in window titles and message captions.
    /// </summary>
    public static string ApplicationName { get; set; } = string.Empty;

    /// <summary>
    /// The copyright and licence lines of the components the program uses.
    /// </summary>
    public static string ComponentDetails { get; set; } = string.Empty;

    /// <summary>
    /// The folder the log files are written to.
    /// </summary>
    public static string LogsFolderPath { get; set; } = string.Empty;

    /// <summary>
    /// The prefix of the news letter links.
    /// </summary>
    public static string NewsLetterPrefix { get; set; } = string.Empty;

    /// <summary>
    /// True once a settings file has been loaded.
    /// </summary>
    public static bool PropertiesLoaded { get; set; }

    /// <summary>
    /// The runtime configuration folder.
    /// </summary>
    public static RuntimeConfigurationPath RtPath { get; set; } = null!;

    /// <summary>
    /// The user's own folder for the application, under Documents.
    /// </summary>
    public static string UserApplicationFolder { get; set; } = string.Empty;

    /// <summary>
    /// The colour mode of the user interface; -1 means the system's.
    /// </summary>
    public static int UserInterfaceColorMode { get; set; } = -1;

    /// <summary>
    /// The colour theme of the user interface.
    /// </summary>
    public static int UserInterfaceThemeColor { get; set; }

    /// <summary>
    /// The address asked for the newest version.
    /// </summary>
    public static string VersionCheckUrl { get; set; } = string.Empty;
}
