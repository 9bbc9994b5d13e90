/*
 * Tests program start-up in three areas. The first is how Startup reads flags and file arguments.
 * The second is the folder order Program.GetLogConfigFilePath searches for the log4net
 * configuration. The third is Log4NetFactory loading a configuration, replaying Prologue messages
 * and rolling its file. The last two tests set static state (Program.Log4netFactory,
 * ApplicationInformation.UserApplicationFolder and the log4net repository) and work in fresh
 * temporary folders.
 */
using CalnoVia.Logger;
using CalnoVia.Utility;
using Xunit;

namespace GedSite.Tests;

public class StartTests
{
	/// <summary>
	/// Startup takes a whole command line, so Parse puts an executable name in front of the test's
	/// arguments.
	/// </summary>
	private static Startup Parse(params string[] args) => new(["GedSite.exe", .. args]);

	[Fact]
	public void StartupMakesOnlyForExactlyOneExistingFileAndNoBadArgument()
	{
		// GetTempFileName creates both files, so they exist when Startup checks them; the finally
		// block removes them.
		string a = Path.GetTempFileName(), b = Path.GetTempFileName();
		try
		{
			var make = Parse("-i", "-x", "-m", a);
			Assert.True(make.MakePending);
			Assert.False(make.ExitPending);
			Assert.Equal([a], make.Files);

			var exit = Parse("-MX", a);
			Assert.True(exit.MakePending && exit.ExitPending);

			// Make is refused with no file, with two files (both still listed), with the unknown
			// flag "-q", and when a second path does not exist; the missing path is left out of
			// Files.
			Assert.False(Parse("-mx").MakePending);
			var two = Parse("-mx", a, b);
			Assert.False(two.MakePending || two.ExitPending);
			Assert.Equal(2, two.Files.Count);
			Assert.False(Parse("-m", a, "-q").MakePending);
			var missing = Parse("-m", a, a + ".none");
			Assert.False(missing.MakePending);
			Assert.Equal([a], missing.Files);
		}
		finally
		{
			File.Delete(a);
			File.Delete(b);
		}
	}

	[Fact]
	public void LogConfigIsSearchedInRuntimeThenLoggerSubfolderThenUserFolder()
	{
		string root = Path.Combine(Path.GetTempPath(), "gs-start-" + Guid.NewGuid().ToString("N"));
		string runtime = Path.Combine(root, "Runtime"), logger = Path.Combine(runtime, "Logger"), user = Path.Combine(root, "User");
		Directory.CreateDirectory(logger);
		Directory.CreateDirectory(user);
		var factory = new Log4NetFactory();
		// Reflection stores the factory in Program's static Log4netFactory property before the
		// search runs; the factory's ConfigFilename names the files written below.
		typeof(Program).GetProperty(nameof(Program.Log4netFactory))!.SetValue(null, factory);
		ApplicationInformation.UserApplicationFolder = user;
		var rtPath = new RuntimeConfigurationPath(runtime);
		try
		{
			foreach (var folder in new[] { runtime, logger, user })
				File.WriteAllText(Path.Combine(folder, factory.ConfigFilename), "<log4net/>");

			// Each pass expects the highest-ranked copy still present and then deletes it, so the
			// three passes check the runtime folder, then its Logger subfolder, then the user
			// folder.
			foreach (var folder in new[] { runtime, logger, user })
			{
				string path = Program.GetLogConfigFilePath(rtPath);
				Assert.Equal(Path.Combine(folder, factory.ConfigFilename), path);
				File.Delete(path);
			}
		}
		finally
		{
			Directory.Delete(root, true);
		}
	}
}

public class Log4NetFactoryTests
{
	[Fact]
	public void ConfigNamesTheLogFolderAndThePrologueIsReplayedIntoTheLog()
	{
		string folder = Path.Combine(Path.GetTempPath(), "gs-log4net-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		string config = Path.Combine(folder, "log4net.config");
		// Doubled braces escape the interpolated string, so log4net reads %property{LogFolderPath}
		// and takes the folder from the customProperties entry.
		File.WriteAllText(config, $@"<configuration>
  <customProperties><property name=""LogFolderPath"" value=""{folder}/logs"" /></customProperties>
  <log4net>
    <appender name=""LogFileAppender"" type=""CalnoVia.Logger.RollingAppender, GedSite"">
      <file type=""log4net.Util.PatternString"" value=""%property{{LogFolderPath}}/test.log"" />
      <maxSizeRollBackups value=""1"" />
      <layout type=""log4net.Layout.PatternLayout""><conversionPattern value=""%-5level %message%newline"" /></layout>
    </appender>
    <root><level value=""INFO"" /><appender-ref ref=""LogFileAppender"" /></root>
  </log4net>
</configuration>");
		// Messages logged to Prologue before any logger exists are replayed by CopyToLog at their
		// own levels.
		var prologue = new Prologue();
		prologue.Info("before {0}", "logging");
		prologue.Error("early failure");

		var factory = new Log4NetFactory { ConfigFilePath = config };
		var log = factory.GetLogger("Tests.Log4Net");
		prologue.CopyToLog(log);
		// Debug is below the root level INFO, so "hidden" must not reach the file.
		log.Debug("hidden");
		(factory.GetAppenderByName("LogFileAppender") as RollingAppender)!.RollLogFile();

		// The file content is read from test.log.1 because RollLogFile has moved the current file
		// aside; one backup is kept.
		Assert.Equal(folder + "/logs", factory.CustomProperties["LogFolderPath"]);
		Assert.Throws<KeyNotFoundException>(() => factory.CustomProperties["Other"]);
		string text = File.ReadAllText(Path.Combine(folder, "logs", "test.log.1"));
		Assert.Equal("INFO  before logging" + Environment.NewLine + "ERROR early failure" + Environment.NewLine, text);
		// ResetConfiguration closes the appenders, so the log file is released before the folder
		// is deleted.
		log4net.LogManager.GetRepository(typeof(Log4NetFactory).Assembly).ResetConfiguration();
		Directory.Delete(folder, true);
	}
}
