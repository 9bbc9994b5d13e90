using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using Xunit;

namespace GedSite.Tests;

public class PropertyControlsTests
{
	[Fact]
	public void HandlersNamedInDefinitionsAreCreatedByClassName()
	{
		var validator = HandlerFactory.Create<IPropertyValidator>("AnchorCodeValidator")!;
		Assert.IsType<AnchorCodeValidator>(validator);
		Assert.False(validator.IsValid("a b"));
		Assert.IsType<MapIconNameHandler>(HandlerFactory.Create<IPropertyFilenameHandler>("GedSite.MapIconNameHandler"));
		Assert.Null(HandlerFactory.Create<IPropertyValidator>(null));
		Assert.Throws<InitializationException>(() => HandlerFactory.Create<IPropertyValidator>("MapIconNameHandler"));
		Assert.Throws<InitializationException>(() => HandlerFactory.Create<IPropertyValidator>("NoSuchValidator"));
	}
}
