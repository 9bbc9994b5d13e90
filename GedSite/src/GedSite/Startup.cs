/*
 * Reads the command line into a list of existing files and the make and exit flags. Switches set
 * the flags, and other arguments are added to Files only if the file exists. After the loop, any
 * error, too many files, or a missing file when -m or -mx is given clears both flags, while Files
 * keeps what was added.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using CalnoVia.Utility;

namespace GedSite;

internal sealed class Startup
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());

    public Startup()
        : this(Environment.GetCommandLineArgs())
    {
    }

    public Startup(string[] parameters)
    {
        log.Info("Startup command line = {0}", Environment.CommandLine);
        Files = [];
        bool invalidParameter = false;

        // Starts at 1 because element 0 of Environment.GetCommandLineArgs is the program path.
        // Callers of this overload pass arrays with the same layout.
        for (int i = 1; i < parameters.Length; i++)
        {
            string currentParameter = parameters[i];
            if (currentParameter[0] == '-')
            {
                switch (currentParameter)
                {
                    case "-i":
                        // Ignored becasue this startup switch is no longer being used.
                        ++i;
                        // The bound check lets -i appear as the last argument without reading past
                        // the end of the array.
                        if (i < parameters.Length)
                        {
                            log.Info($"Ignoring \"{parameters[i]}\"");
                        }
                        break;
                    case "-m":
                    case "-M":
                        MakePending = true;
                        log.Info("Found -m startup switch (Make Site)");
                        break;
                    // -mx sets both flags; -m sets only MakePending.
                    case "-mx":
                    case "-MX":
                        MakePending = true;
                        ExitPending = true;
                        log.Info("Found -mx startup switch (Make Site and Exit)");
                        break;
                    default:
                        log.Error($"Invalid parameter \"{currentParameter}\"");
                        invalidParameter = true;
                        break;
                }
            }
            else if (File.Exists(currentParameter))
            {
                log.Info($"Added file \"{currentParameter}\"");
                Files.Add(currentParameter);
            }
            else
            {
                log.Error($"Startup file \"{currentParameter}\" not found");
                invalidParameter = true;
            }
        }
        // The error flag is raised, but every file stays in Files.
        if (Files.Count > 1)
        {
            log.Error("Only one .gsfile may be specified; additional files are ignored");
            invalidParameter = true;
        }
        // Example: "-m" given with no file leaves Count at 0, which raises the error flag.
        if (Files.Count != 1 && (ExitPending || MakePending))
        {
            log.Error("You must enter a .gsfile when using -m or -mx");
            invalidParameter = true;
        }
        // Any parameter error cancels the switches, even one unrelated to them such as an unknown
        // switch.
        if (invalidParameter && (ExitPending || MakePending))
        {
            log.Info("Startup switch(es) ignored due to parameter error");
            MakePending = false;
            ExitPending = false;
        }
    }

    public bool ExitPending { get; set; }

    public List<string> Files { get; }

    public bool MakePending { get; set; }
}
