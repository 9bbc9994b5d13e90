/*
 * Tests publishing. A helper turns a server name and folder into the site's web address, or ""
 * when it finds no domain. A whole publish run against a named server ends in a PublishException
 * with the unable-to-login text. By that point one numbered zip archive is already in the folder
 * and the publish log has been written.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CalnoVia.Properties;
using CalnoVia.Utility;
using GedSite.Publish;
using Xunit;

namespace GedSite.Tests;

[Collection("Windows and logs")]
public class PublishTests
{
	[Fact]
	public void PublishAsksOnlyForAServerWithADomainAndShowsItsWebAddress()
	{
		// The main window refuses to publish when this gives "" and names the address otherwise.
		Assert.Equal("www.example.com/tree", PublishAsync.GetDomainFolder("ftp.example.com", "tree"));
		// A host without an ftp. prefix is kept as it is, and an empty folder adds no slash.
		Assert.Equal("example.com", PublishAsync.GetDomainFolder("example.com", ""));
		Assert.Equal(string.Empty, PublishAsync.GetDomainFolder("localhost", "tree"));
	}

	[Fact]
	public void APublishToANamedServerIsRefusedAtTheLoginWithItsArchivesMadeAndItsLogWritten()
	{
		PropertyControlsTests.EnsureDisplay();
		string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs-publish-" + Guid.NewGuid().ToString("N"))).FullName;
		string path = Path.Combine(folder, "site.gsfile");
		File.WriteAllText(path, "<gsfile version=\"5.15.0.0\"/>");
		Directory.CreateDirectory(Path.Combine(folder, "site-o", "g1"));
		File.WriteAllText(Path.Combine(folder, "site-o", "g1", "p1.htm"), "person");
		var file = new PropertyFile(path);
		file.SetPropertyValue("publish.ftp-server", "ftp.example.com");
		file.SetPropertyValue("publish.upload-method", "compressed");
		var runtime = new FolderSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime"));
		var pc = new PropertiesContext(file, new PropertyDefinitions(runtime.GetFilePath(@"Properties\definitions.xml")), new GedSitePaths { BasePath = path }, runtime);
		pc.LoadNames("en-us");
		// The publish log goes to the test folder, so the log file checked below is read from
		// there.
		ApplicationInformation.LogsFolderPath = folder;

		RunWorkerCompletedEventArgs? result = null;
		using var window = new Form();
		window.Show();
		using var publisher = new PublishAsync(window, pc);
		publisher.WorkCompleted += (s, e) => result = e;
		publisher.Run();
		// Window messages are pumped until WorkCompleted sets the result or 30 seconds pass, so
		// the completion handler has a chance to run on this thread.
		for (var wait = System.Diagnostics.Stopwatch.StartNew(); result == null && wait.Elapsed.TotalSeconds < 30;)
			Application.DoEvents();

		Assert.IsType<PublishException>(result!.Error);
		Assert.Equal(pc.GetName("ui.publish-unable-to-login"), result.Error.Message);
		Assert.Single(Directory.GetFiles(folder, "001-*.zip"));
		Assert.Contains("not unlocked", File.ReadAllText(Path.Combine(folder, "GedSitePublish.log")));
		Directory.Delete(folder, true);
	}
}
