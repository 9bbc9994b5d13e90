/*
 * Checks that a publish status record tracks a file's size and last write time. A record added and
 * saved reads as up to date after a reload. A change of length gives DifferentSize, a new write
 * time at the same length gives DifferentDate, and removing the record gives NoStatusRecord again.
 */
using CalnoVia.FTP;
using Xunit;

namespace GedSite.Tests;

public class PublishStatusTests
{
	[Fact]
	public void RecordsCompareBySizeAndDateAndSurviveSaveAndLoad()
	{
		string target = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs-status-" + Guid.NewGuid().ToString("N"))).FullName;
		string page = Path.Combine(Directory.CreateDirectory(Path.Combine(target, "g0")).FullName, "p1.htm");
		File.WriteAllText(page, "one");
		string statusPath = Path.Combine(target, "site" + PublishStatus.kStatusFileSuffix);

		var status = new PublishStatus();
		status.Load(statusPath, target, true);
		Assert.Equal(PublishStatus.FileStatusCode.NoStatusRecord, status.GetFileStatusCode(page));
		status.AddFileStatusRecord(page);
		status.Save();

		var reloaded = new PublishStatus();
		reloaded.Load(statusPath, target);
		Assert.Equal(PublishStatus.FileStatusCode.UpToDate, reloaded.GetFileStatusCode(page));

		File.WriteAllText(page, "three");
		Assert.Equal(PublishStatus.FileStatusCode.DifferentSize, reloaded.GetFileStatusCode(page));
		File.WriteAllText(page, "two");
		// "two" has the same three characters as the recorded "one", so only the forced write time
		// differs from the record.
		File.SetLastWriteTimeUtc(page, new DateTime(2001, 2, 3, 4, 5, 6, DateTimeKind.Utc));
		Assert.Equal(PublishStatus.FileStatusCode.DifferentDate, reloaded.GetFileStatusCode(page));

		reloaded.RemoveFileStatusRecord(page);
		Assert.Equal(PublishStatus.FileStatusCode.NoStatusRecord, reloaded.GetFileStatusCode(page));
		Directory.Delete(target, true);
	}
}
