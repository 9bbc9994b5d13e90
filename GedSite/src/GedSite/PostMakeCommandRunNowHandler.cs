/*
 * Runs the post-make command configured under the given parent element, either from the button's
 * Click or through the static RunNow. It reads the file, arguments, wait time and shell flag,
 * starts the process with the output folder as working directory, and waits up to the given number
 * of seconds. It then logs either the exit code or that the time ran out. Any exception during
 * this is shown to the user as an error message instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;

namespace GedSite
{
    public sealed class PostMakeCommandRunNowHandler : IPropertyButtonHandler
    {
        private static readonly ILogger log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod());

        private readonly PropertiesContext _pc;

        public PostMakeCommandRunNowHandler(PropertiesContext propertiesContext, PropertyDefinitionButton pdButton)
        {
            _pc = propertiesContext;
        }

        public void Click(object sender)
        {
            RunNow(_pc, _pc.ParentElement);
        }

        public static void RunNow(PropertiesContext pc, XmlElement parentElement)
        {
            string file = pc.File.GetValueString(parentElement, "post-make-command.file");
            string args = pc.File.GetValueString(parentElement, "post-make-command.arguments");
            int waitSeconds = pc.File.GetValueInt(parentElement, "post-make-command.seconds-to-wait");
            bool useShell = pc.File.GetValueBoolean(parentElement, "post-make-command.use-shell-execute");
            string outputFolder = pc.Paths.OutputFolder();

            // An empty command name means nothing runs.
            if (file.Length > 0)
            {
                log.Info("Runnng command  \"" + file + "\" " + args);
                // A path starting with "." is resolved against the output folder. For example,
                // ".\deploy.cmd" becomes a full path under that folder.
                if (file.StartsWith("."))
                {
                    file = Path.GetFullPath(Path.Combine(outputFolder, file));
                    log.Info("Resolved path is \"" + file + "\"");
                }

                ProcessStartInfo psi = new ProcessStartInfo
                {
                    Arguments = args,
                    FileName = file,
                    UseShellExecute = useShell,
                    WorkingDirectory = outputFolder,
                };
                try
                {
                    using (Process p = new Process { StartInfo = psi })
                    {
                        p.Start();
                        // The setting is in seconds and WaitForExit takes milliseconds, so 30
                        // becomes 30000. A process still running after that is left running; the
                        // code only logs that it has not completed.
                        p.WaitForExit(waitSeconds * 1000);
                        if (p.HasExited)
                        {
                            // This exit code gets the note shown in the log line; any other code
                            // is logged as hex with no note.
                            string comment = p.ExitCode == unchecked((int)0xC000013A) ? " (Ctrl-C or window closed)" : string.Empty;
                            log.Info($"Command completed with exit code 0x{p.ExitCode:X}{comment}");
                        }
                        else
                        {
                            log.Info($"{waitSeconds} seconds has elapsed and command has not completed");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures such as a missing executable are reported here and RunNow returns
                    // normally.
                    Messenger.ShowMsg(Messenger.MessageSeverity.Error, ex.Message);
                }
            }
        }
    }
}
