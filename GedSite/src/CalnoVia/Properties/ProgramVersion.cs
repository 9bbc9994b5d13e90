namespace CalnoVia.Properties;

/// <summary>
/// The version of the running program, taken from its assembly.
/// </summary>
public static class ProgramVersion
{
    public static Version Version { get; } = typeof(ProgramVersion).Assembly.GetName().Version!;

    /// <summary>
    /// Returns the version as zero-padded "MMM.mmm.bbb" text, which compares in version order.
    /// </summary>
    public static string VersionString(Version version)
    {
        return $"{version.Major:D3}.{version.Minor:D3}.{Math.Max(version.Build, 0):D3}";
    }

    /// <summary>
    /// Returns the running version as "major.minor.build".
    /// </summary>
    public static string ShortVersionString()
    {
        return Version.ToString(3);
    }
}
