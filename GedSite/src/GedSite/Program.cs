using System.Diagnostics;
using System.Reflection;
using System.Text;
using CalnoVia.Logger;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using Directory = System.IO.Directory;
using Path = System.IO.Path;

namespace GedSite
{
    internal static class Program
    {
        private static ILogger log = null!;

        private static FormSplash? formSplash;

        public static Log4NetFactory Log4netFactory { get; private set; } = null!;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Applies the project-wide Windows Forms defaults before any form or control is
            // created, so it has to come first.
            ApplicationConfiguration.Initialize();

            // Log entries are held by the prologue until the log file is configured.
            log = new Prologue();

            // The handlers are attached before the splash thread starts and before settings load,
            // so a failure in any of those steps still reaches HandleFatalError.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            // ThrowException sends UI-thread exceptions to the AppDomain handler rather than the
            // ThreadException event, so in practice CurrentDomain_UnhandledException handles them.
            System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            // Relative paths used later resolve against the executable folder, whatever folder the
            // process was started from.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            log.Info("Current directory = " + Directory.GetCurrentDirectory());

            // Mono ties the Windows Forms synchronization context to the first thread that makes
            // one; made here, background workers post their completion to the main window's thread
            // rather than to the splash thread, which has ended by then.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            // Start a new thread for the splash screen.
            using var splashReady = new ManualResetEventSlim(false);
            var t = new Thread(() =>
            {
                // The splash form is created and run on its own STA thread, so the main thread can
                // load settings and build FormMain while the splash stays responsive.
                var splash = new FormSplash();
                splash.Shown += (_, _) => splashReady.Set();
                formSplash = splash;
                System.Windows.Forms.Application.Run(splash);
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            splashReady.Wait();

            // Settings and application properties must be set before InitializeLogging, which
            // reads ApplicationInformation.RtPath and UserApplicationFolder.
            InitializeSettings();
            InitializeApplicationProperties();

            // Initialize logging with the path to save log files in user application folder path.
            InitializeLogging(ApplicationInformation.RtPath);

            // The splash is closed from the Load handler, so it stays up until FormMain is about
            // to be shown.
            var mainForm = new FormMain();
            mainForm.Load += FormMain_Load;

            System.Windows.Forms.Application.Run(mainForm);
            log.Info("Exiting Main()");
        }

        private static void InitializeSettings()
        {
            try
            {
                // Upgrade copies user settings from a previous installed version; the flag makes
                // this happen once, on the first run of a new version.
                if (!Properties.Settings.Default.upgraded)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.upgraded = true;
                }

                ApplicationInformation.UserInterfaceColorMode = Properties.Settings.Default.ui_mode;
                ApplicationInformation.UserInterfaceThemeColor = Properties.Settings.Default.ui_color_theme;
                PropertyControlTree.ShowListItemToolTips = Properties.Settings.Default.ui_show_list_tooltips;
            }
            catch (Exception ex)
            {
                // Failure here is only logged, so startup goes on with whatever defaults
                // ApplicationInformation already had.
                log.Error("Error initializing settings: " + ex.Message);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            log.Error("Application_ThreadException");
            HandleFatalError(e.Exception);

            // Exits even when HandleFatalError asked for a graceful exit, because the message loop
            // cannot be trusted after an unhandled UI exception.
            Environment.Exit(1);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            log.Error("CurrentDomain_UnhandledException");
            var ex = e.ExceptionObject as Exception;

            if (ex is not null)
            {
                HandleFatalError(ex);
            }

            Environment.Exit(1);
        }

        private static void HandleFatalError(Exception ex)
        {
            // Before InitializeLogging runs, log is still the Prologue, so this entry is buffered
            // rather than written to a file.
            log.Fatal(ex.ToString());

            MessageBox.Show("Fatal Error: " + ex.Message, ApplicationInformation.ApplicationName);

            // Log4netFactory is null until InitializeLogging runs, so a fatal error before that
            // point throws again here.
            if (Log4netFactory.GetAppenderByName("LogFileAppender") is RollingAppender appender)
            {
                appender.RollLogFile();
            }

            // With no message loop yet, Application.Exit would have no effect, so the process is
            // ended directly.
            if (System.Windows.Forms.Application.MessageLoop)
            {
                // Graceful exit.
                System.Windows.Forms.Application.Exit();
            }
            else
            {
                // Force exit.
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Occurs after the form has been activated by the main GUI code.
        /// </summary>
        private static void FormMain_Load(object sender, EventArgs e)
        {
            CLoseSplashForm();

            // Prevent multiple actions if another form is loaded subsequently.
            ((FormMain)sender).Load -= FormMain_Load;
        }

        /// <summary>
        /// Safe to call more than once; after the first call formSplash is null and the method
        /// returns at once.
        /// </summary>
        private static void CLoseSplashForm()
        {
            if (formSplash is null)
            {
                return;
            }

            // The form belongs to the splash thread, so Close is marshalled there through Invoke
            // rather than called from this thread.
            formSplash.Invoke(formSplash.Close);
            formSplash.Dispose();

            formSplash = null;
        }

        /// <summary>
        /// Initialize logging with runtime configuration path to the logger configuration file. The log file will be
        /// written in the user application folder.
        /// </summary>
        /// <param name="rtPath">Path of the runtime configuration folder.</param>
        public static void InitializeLogging(RuntimeConfigurationPath rtPath)
        {
            // Keeps the Prologue so the entries it buffered can be replayed into the real log once
            // logging is configured.
            var prologue = log;

            // Create an instance of Log4NetFactory inherited from LogFactory.
            Log4netFactory = new Log4NetFactory();

            // Set the LoggerFactory in LogManage to Log4NetFactory.
            LogManager.LoggerFactory = Log4netFactory;

            // Initialize and configure the LoggerFactory with the configuration file path.
            Log4netFactory.ConfigFilePath = GetLogConfigFilePath(rtPath);

            // Now that the Log4netFactory is configured, get a logger for the current method.
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

            // Get the log folder path configured in the logger configuration file.
            ApplicationInformation.LogsFolderPath = Log4netFactory.CustomProperties["LogFolderPath"];

            if (prologue is not null)
            {
                ((Prologue)prologue).CopyToLog(log);
            }

            log.Info("User Application folder is '{0}'", ApplicationInformation.UserApplicationFolder);
            log.Info("Logger configuration file path is '{0}'", Log4netFactory.ConfigFilePath);
            // The placeholders are used out of order on purpose: {1} is the directory and {0} is
            // the location name.
            log.Info("Runtime Configuration Path is '{1}' ({0})", rtPath.LocationName, rtPath.BaseDirectory);
            log.Info("Local application data folder is '{0}'", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            var filePath = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal)?.FilePath;
            log.Info("Local application configuration file is '{0}'", filePath);
            log.Info("AppDomain BaseDirectory is '{0}'", AppDomain.CurrentDomain.BaseDirectory);
            log.Info("Working directory is '{0}'", Directory.GetCurrentDirectory());
            // Runs on every start, so log files left from earlier processes are cleared before
            // this session writes much.
            RemoveLogsWithProcessId();
        }

        /// <summary>
        /// Find the path of the logger configuration file by searching in the runtime folder, then the user folder,
        /// then the user Documents folder.
        /// </summary>
        /// <param name="rtPath">Path of the runtime configuration folder.</param>
        /// <returns>Returns the log configuration file path.</returns>
        /// <exception cref="System.IO.IOException">
        /// If no log configuration file can be found, an exception will be thrown.
        /// </exception>
        public static string GetLogConfigFilePath(RuntimeConfigurationPath rtPath)
        {
            // Search order is the runtime base folder, then its logger subfolder if it exists,
            // then the user application folder, and the Documents folder last.
            var folderSet = new FolderSet(rtPath.BaseDirectory);

            // Add the runtime subfolder if it exists.
            if (rtPath.HasSubfolder(Log4netFactory.RuntimeFolder))
            {
                folderSet.AddFolder(rtPath.Subfolder(Log4netFactory.RuntimeFolder)!);
            }

            // Add the Application Folder.
            folderSet.AddFolder(ApplicationInformation.UserApplicationFolder);

            // An empty string means not found, and the Documents folder is then tried as a last
            // resort.
            var result = folderSet.GetFilePath(Log4netFactory.ConfigFilename);

            if (result.Length == 0)
            {
                result = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Log4netFactory.ConfigFilename);
                if (!File.Exists(result))
                {
                    result = string.Empty;
                }
            }

            if (result.Length == 0)
            {
                var message = "File " + Log4netFactory.ConfigFilename + " not found in " + string.Join(", ", folderSet.Folders);
                MessageBox.Show(message);
                // The user sees the message before the exception is thrown, because at this point
                // there is no log file to record it.
                throw new IOException(message);
            }

            return result;
        }

        private static void RemoveLogsWithProcessId()
        {
            // Find all log files with pID as a pattern
            var delete = new List<string>();
            foreach (var file in Directory.EnumerateFiles(Log4netFactory.CustomProperties["LogFolderPath"]))
            {
                // Any file name containing "-p" is removed, not only names that hold a process id.
                if (Path.GetFileName(file).Contains("-p"))
                {
                    delete.Add(file);
                }
            }

            // Matches are collected first, then deleted, so the folder is not changed while it is
            // being enumerated.
            foreach (var logFilePath in delete)
            {
                // Delete the log file.
                try
                {
                    File.Delete(logFilePath);
                    log.Info("Deleted log file {0}", logFilePath);
                }
                catch (Exception ex)
                {
                    log.Warn("Unable to delete log file {0}: {1}", logFilePath, ex.Message);
                }
            }
        }

        /// <summary>
        /// This function will initialize basic application information in the <see cref="ApplicationInformation"/>
        /// class. This function should be called at the beginning of the application to ensure that all modules
        /// and functions can reference the application information if needed.
        /// </summary>
        public static void InitializeApplicationProperties()
        {
            // ApplicationInformation will be used by the library and other projects to get the general information of
            // this application.
            ApplicationInformation.ApplicationCode = "GS";
            // The key and the RtPath folder name decide where runtime configuration is looked up,
            // so changing them moves where settings are found.
            ApplicationInformation.ApplicationKey = "GedSite 5";
            ApplicationInformation.RtPath = new RuntimeConfigurationPath("Runtime");

            // Get basic assembly information for this application and initialize the properties in the
            // ApplicationInformation class.
            if (Assembly.GetEntryAssembly() is Assembly assembly)
            {
                var info = FileVersionInfo.GetVersionInfo(assembly.Location);
                ApplicationInformation.ApplicationName = info.ProductName;
                // ProductName is also the name of the per-user folder in Documents, so renaming
                // the product moves that folder.
                ApplicationInformation.UserApplicationFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), info.ProductName);

                log.Info("{0} v{1}", ApplicationInformation.ApplicationName, ProgramVersion.ShortVersionString());
            }

            ApplicationInformation.VersionCheckUrl = "https://updates.example/ssup/versiongs.php";

            ApplicationInformation.NewsLetterPrefix = "gsn";

            var components = new StringBuilder();
            components.Append("AvsAn is Copyright © 2020 by Alex Sample and is licensed under the Apache License 2.0.");
            components.Append("\r\n\r\nChilKat Bundle for .NET is Copyright © 2024 by ChilKat Software, Inc.");
            components.Append("\r\n\r\nlog4net is Copyright © 2004 - 2026 by The Apache Software Foundation and is licensed under the Apache License 2.0.");
            components.Append("\r\n\r\nMetadataExtractor for DotNet is Copyright © 2023 by Jordan Sample and is licensed under the Apache License 2.0.");
            ApplicationInformation.ComponentDetails = components.ToString();
        }
    }
}
