using CalnoVia.Logger;
using CalnoVia.Utility;
using Xunit;

namespace GedSite.Tests;

public class StartTests
{
	private static Startup Parse(params string[] args) => new(["GedSite.exe", .. args]);

	[Fact]
	public void StartupMakesOnlyForExactlyOneExistingFileAndNoBadArgument()
	{
		string a = Path.GetTempFileName(), b = Path.GetTempFileName();
		try
		{
			var make = Parse("-i", "-x", "-m", a);
			Assert.True(make.MakePending);
			Assert.False(make.ExitPending);
			Assert.Equal([a], make.Files);

			var exit = Parse("-MX", a);
			Assert.True(exit.MakePending && exit.ExitPending);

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
		typeof(Program).GetProperty(nameof(Program.Log4netFactory))!.SetValue(null, factory);
		ApplicationInformation.UserApplicationFolder = user;
		var rtPath = new RuntimeConfigurationPath(runtime);
		try
		{
			foreach (var folder in new[] { runtime, logger, user })
				File.WriteAllText(Path.Combine(folder, factory.ConfigFilename), "<log4net/>");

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
