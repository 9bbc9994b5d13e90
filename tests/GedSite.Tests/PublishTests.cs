using GedSite.Publish;
using Xunit;

namespace GedSite.Tests;

public class PublishTests
{
	[Fact]
	public void PublishAsksOnlyForAServerWithADomainAndShowsItsWebAddress()
	{
		// The main window refuses to publish when this gives "" and names the address otherwise.
		Assert.Equal("www.example.com/tree", PublishAsync.GetDomainFolder("ftp.example.com", "tree"));
		Assert.Equal("example.com", PublishAsync.GetDomainFolder("example.com", ""));
		Assert.Equal(string.Empty, PublishAsync.GetDomainFolder("localhost", "tree"));
	}
}
