/*
 * Tests the property file. Values in the XML file win over the defaults from the property
 * definitions, and those defaults apply only to missing keys when asked for. A write marks the
 * file changed only on a real change, and a clone is independent of its source. Further tests
 * check that saving reproduces real files byte for byte, that an Inherit value takes the default
 * group's value, and that strings lookups pick a choice by index and fall back to en-us. A second
 * class checks that the converter upgrades an old file and leaves a current one alone.
 */
using System.Xml;
using CalnoVia.Properties;
using Xunit;

namespace GedSite.Tests;

public class PropertiesTests
{
	/// <summary>
	/// Three definitions supply defaults: a text, a boolean that defaults to true, and an int of
	/// 150 that the file overrides only inside the page item.
	/// </summary>
	private const string kDefinitions =
		"<definitions><group k='names'>" +
		"<property k='names.suffix-delimiter' class='text' default=', ' name='Suffix delimiter'/>" +
		"<property k='people.exclude-living' class='boolean' default='1'/>" +
		"<property k='item-box-geometry.width' class='int' default='150'/>" +
		"</group></definitions>";

	/// <summary>
	/// The file turns exclude-living off and holds item.url-fixed as element text rather than in v.
	/// The person page's layout says Inherit while the source page's says wide.
	/// </summary>
	private const string kFile =
		"<gsfile version='5.15.0.0'>" +
		"<p k='names.name-links' v='all-references'/>" +
		"<p k='people.exclude-living' v='0'/>" +
		"<p k='item.url-fixed'>../s/s1.htm</p>" +
		"<p k='user-items.user-items' v=''>" +
		"<p k='item-page'><p k='item.title' v='Main'/><p k='item-box-geometry.width' v='200'/><p k='item.enabled' v='1'/></p>" +
		"</p>" +
		"<p k='pageset-default.layout' v='standard'/>" +
		"<p k='pageset-personpage.layout' v='Inherit'/>" +
		"<p k='pageset-sourcepage.layout' v='wide'/>" +
		"</gsfile>";

	/// <summary>
	/// Writes the text to a unique temporary path, loads it and deletes the path at once, so the
	/// returned object has no file on disk behind it. Definitions is set afterwards so that default
	/// lookups can work.
	/// </summary>
	private static PropertyFile NewFile(out PropertyDefinitions definitions)
	{
		var document = new XmlDocument();
		document.LoadXml(kDefinitions);
		definitions = new PropertyDefinitions();
		definitions.Load(document.DocumentElement!);

		string path = Path.Combine(Path.GetTempPath(), "gs-props-" + Guid.NewGuid().ToString("N") + ".gsfile");
		File.WriteAllText(path, kFile);
		var file = new PropertyFile(path);
		File.Delete(path);
		file.Definitions = definitions;
		return file;
	}

	[Fact]
	public void GettersReadTheFileAndTakeDefinitionDefaultsOnlyForMissingKeysWhenAsked()
	{
		var file = NewFile(out _);
		XmlElement page = file.GetValueElement(file.GetValueElement("user-items.user-items")!, "item-page")!;

		// Present keys: the file's value wins over the default; old files keep the value as text.
		Assert.Equal("all-references", file.GetValueString("names.name-links"));
		Assert.False(file.GetValueBoolean("people.exclude-living"));
		Assert.Equal("../s/s1.htm", file.GetValueString("item.url-fixed"));
		Assert.Equal("Main", file.GetValueString(page, "item.title"));
		// The group and name are read together as item-box-geometry.width, so this returns the
		// page's own 200.
		Assert.Equal(200, file.GetValueInt(page, "item-box-geometry", "width"));
		Assert.True(file.GetValueBoolean(page, "item.enabled", false));

		// Absent keys: the definition's default unless the caller passes false; never null.
		Assert.Equal(", ", file.GetValueString("names.suffix-delimiter"));
		Assert.Equal("", file.GetValueString("names.suffix-delimiter", false));
		// GetPropertyValue gives the stored value only, so a missing key yields an empty string
		// even though a default exists.
		Assert.Equal("", file.GetPropertyValue("names.suffix-delimiter"));
		// The document element has no width of its own, so the default 150 applies; the page's 200
		// is not seen from here.
		Assert.Equal(150, file.GetValueInt(file.DocumentElement, "item-box-geometry", "width"));
		Assert.Equal(0, file.GetValueInt("item-box-geometry.width", false));
		Assert.Equal("", file.GetValueString("no-such.key"));
		// GetValueElement returns null for an absent element, unlike the string getters.
		Assert.Null(file.GetValueElement("user-styles"));

		// Writing marks the file changed only when the value really changes; a clone is separate.
		Assert.False(file.Changed);
		file.SetPropertyValue("names.name-links", "all-references");
		Assert.False(file.Changed);
		// The change made through the clone leaves the original's suffix at its default. The clone
		// keeps the version read from the version attribute.
		var copy = file.Clone();
		copy.SetPropertyValue("names.suffix-delimiter", "; ");
		Assert.True(copy.Changed);
		Assert.Equal(", ", file.GetValueString("names.suffix-delimiter"));
		Assert.Equal(new Version(5, 15, 0, 0), copy.Version);
	}

	[Fact]
	public void TheSampleAndTheNewFileTemplateAreWrittenBackUnchanged()
	{
		string folder = SampleSite.RepoFolder;
		string copy = Path.Combine(Path.GetTempPath(), "gs-save-" + Guid.NewGuid().ToString("N") + ".gsfile");
		// Each file is loaded, checked to be at the program's version, saved to the same temporary
		// copy, and compared byte for byte. Any change in ordering, whitespace or encoding on save
		// makes the test fail.
		foreach (string path in new[] { Path.Combine(folder, "samples", "sample.gsfile"), Path.Combine(folder, "GedSite", "Runtime", "Templates", "new.gsfile") })
		{
			var file = new PropertyFile(path);
			Assert.Equal(ProgramVersion.Version, file.Version);
			file.Save(copy);
			Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(copy));
		}
		File.Delete(copy);
	}

	[Fact]
	public void GetInheritedValueFollowsInheritOnceToTheDefaultGroup()
	{
		var file = NewFile(out _);
		// The person page's Inherit takes the default group's "standard", while the source page's
		// own "wide" wins.
		Assert.Equal("standard", file.GetInheritedValue("layout", "pageset-personpage", "pageset-default"));
		Assert.Equal("wide", file.GetInheritedValue("layout", "pageset-sourcepage", "pageset-default"));
		// When the default group itself says inherit, that text comes back as is, because
		// inheritance goes only one step.
		file.SetPropertyValue("pageset-default.layout", "inherit");
		Assert.Equal("inherit", file.GetInheritedValue("layout", "pageset-personpage", "pageset-default"));
	}

	[Fact]
	public void StringsLookupsTakeAGroupAndAnIndex()
	{
		var file = NewFile(out var definitions);
		var pc = new PropertiesContext(file, definitions, null!, null!);
		var document = new XmlDocument();
		// Choices are separated by "||". Index 1 gives the second choice, index 7, past the three
		// choices, gives the last, and no index gives the whole raw value.
		document.LoadXml("<p k='strings'>" +
			"<p k='strings-generations.choice' v='{0} generation||{0} generations||{0} generations in all'/>" +
			"<p k='strings-dates-months.m01' v='January||Jan'/>" +
			"</p>");
		pc.SetStrings(new StringsCatalog(document), "en-us");
		var names = new XmlDocument();
		names.LoadXml("<p k='ui'><p k='ui.menu-tag-filter-wizard-01' v='Events'/></p>");
		pc.Names = new StringsCatalog(names);

		Assert.Equal("{0} generations", pc.GetStringsValue("strings-generations.choice", 1));
		Assert.Equal("{0} generations in all", pc.GetStringsValue("strings-generations", "choice", 7));
		Assert.Equal("January", pc.GetStringsValue("strings-dates-months", "m01", 0));
		Assert.Equal("January||Jan", pc.GetStringsValue("strings-dates-months", "m01"));

		// Unknown keys come back as the key, or the definition's name.
		Assert.Equal("strings-none.x", pc.GetStringsValue("strings-none.x"));
		// GetName tries the Names catalog first, then the definition's name attribute, and
		// otherwise returns the key.
		Assert.Equal("Events", pc.GetName("ui.menu-tag-filter-wizard-01"));
		Assert.Equal("ui.menu-tag-filter-wizard-05", pc.GetName("ui.menu-tag-filter-wizard-05"));
		Assert.Equal("Suffix delimiter", pc.GetName("names.suffix-delimiter"));

		// A language with no catalog falls back to en-us, and the converter renames old keys first.
		string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs-strings-" + Guid.NewGuid().ToString("N"), "Properties")).Parent!.FullName;
		File.WriteAllText(Path.Combine(folder, "Properties", "strings-en-us.xml"),
			"<p k='strings'><p k='strings-family-explorer.children-heading' v='Partners and Children'/></p>");
		var built = new PropertiesContext(file, definitions, null!, new CalnoVia.Utility.FolderSet(folder));
		new PropertyStrings { Converter = new StringsConverter() }.ApplyStrings(built, "fr-fr");
		// The catalog holds only the old children-heading key, so looking up
		// partners-and-children-heading succeeds only through the converter's rename.
		Assert.Equal("Partners and Children", built.GetStringsValue("strings-family-explorer", "partners-and-children-heading"));
		Directory.Delete(folder, true);
	}
}

public class GedSiteFileConverterTests
{
	/// <summary>
	/// Same load-then-delete pattern as NewFile, but with no definitions attached.
	/// </summary>
	private static PropertyFile LoadFile(string xml)
	{
		string path = Path.Combine(Path.GetTempPath(), "gs-conv-" + Guid.NewGuid().ToString("N") + ".gsfile");
		File.WriteAllText(path, xml);
		var file = new PropertyFile(path);
		File.Delete(path);
		return file;
	}

	[Fact]
	public void ConverterUpgradesAnOldFileAndLeavesACurrentOneAlone()
	{
		// The body holds old-style data: a URL stored as element text, a media key, a site
		// language, and side bar styles.
		const string kBody =
			"<p k='citation-repositories' v=''><p k='citation-repository' v=''/></p>" +
			"<p k='language.site-language' v='en-uk'/>" +
			"<p k='media.use-shared-libraries' v='1'/>" +
			"<p k='styles-nav-sidebar.color' v='red'/><p k='styles-nav-sidebar.selector' v='#gs-menu'/>" +
			"<p k='user-items.user-items' v=''><p k='item-link-fixed'><p k='item.url-fixed'>../s/s1.htm</p></p></p>";
		var paths = new GedSitePaths { BasePath = Path.Combine(Path.GetTempPath(), "gs-conv-none", "site.gsfile") };

		var old = LoadFile("<gsfile version='0.0.14.0'>" + kBody + "</gsfile>");
		// Convert returns how many changes it made, and the old version makes it apply upgrades.
		int changes = new GedSiteFileConverter(old).Convert(paths);
		Assert.True(changes > 0);
		// The beta-era value held as text is moved into "v" and the text removed.
		var url = (XmlElement)old.DocumentElement.SelectSingleNode("//p[@k='item.url-fixed']")!;
		// The path is also rewritten from ../s/ to ../sp/.
		Assert.Equal("../sp/s1.htm", url.GetAttribute("v"));
		Assert.Equal("", url.InnerText);
		// A renamed key, a copied value and a changed default.
		Assert.Null(old.GetValueElement("media.use-shared-libraries"));
		Assert.True(old.GetValueBoolean("publish.use-shared-libraries", false));
		// The sentence language is copied from the site language, and names.name-links is written
		// with all-references even though the body never set it.
		Assert.Equal("en-uk", old.GetValueString("language.sentence-language", false));
		Assert.Equal("all-references", old.GetValueString("names.name-links", false));
		// Side bar styles become side menu styles, each keeping its own setting.
		Assert.Equal("red", old.GetValueString("styles-nav-sidemenu.color", false));
		Assert.Equal("#gs-menu", old.GetValueString("styles-nav-sidemenu.selector", false));

		// The same body stamped with the current version is left alone: zero changes, identical
		// XML, and Changed stays false.
		var current = LoadFile("<gsfile version='" + ProgramVersion.Version + "'>" + kBody + "</gsfile>");
		string before = current.DocumentElement.OuterXml;
		Assert.Equal(0, new GedSiteFileConverter(current).Convert(paths));
		Assert.Equal(before, current.DocumentElement.OuterXml);
		Assert.False(current.Changed);
	}
}
