using System.Windows.Forms;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Criteria;
using CalnoVia.Properties;
using CalnoVia.Utility;
using GedSite.SDF;
using Xunit;

namespace GedSite.Tests;

[Collection("Windows and logs")]
public class SdfTests
{
	private const string kSdf =
		"<sdf>" +
		"<s><n>Site</n><p><n>Title</n><v>Old Site</v></p></s>" +
		"<s><n>Database</n><p><n>Omit Non-Primary Parents</n><v>1</v></p></s>" +
		"<s><n>Language</n><p><n>Site Language</n><v>English2</v></p><p><n>Sentence Language</n><v>Klingon</v></p></s>" +
		"<s><n>Default Layout</n>" +
		"<p><n>Header Script</n><v>Welcome</v></p>" +
		"<p><n>Menu Script</n><v>Fancy</v></p>" +
		"<p><n>Extra Footer</n><v>&lt;img class=\"spileft x\" src=\"a.jpg\"&gt;</v></p></s>" +
		"<s><n>User Items</n><p><n>Items</n>" +
		"<ui-item t=\"SubPage\"><title>Welcome</title><enabled>1</enabled><url>pages\\home.htm</url><menu>MenuBar</menu>" +
		"<page-set>Main Page</page-set><contents>&lt;p class=\"spiright\"&gt;Hi&lt;/p&gt;</contents>" +
		"<ui-item t=\"Text\"><title>Note</title><ps>2</ps><text>On the page</text></ui-item></ui-item>" +
		"<ui-item t=\"Chart\" st=\"Descendant\"><title></title><enabled>1</enabled><subjectid>12</subjectid><generations>All</generations>" +
		"<url>desc.htm</url><menu>Top</menu><box-width>180</box-width></ui-item>" +
		"<ui-item t=\"Picture\"><title>photos/ann</title><enabled>1</enabled><ps>1</ps><clear>1</clear></ui-item>" +
		"<ui-item t=\"Picture\"><title>photos/nobody</title></ui-item>" +
		"<ui-item t=\"Place Index\"><title>Places</title></ui-item>" +
		"<ui-item t=\"Locked\"><title>Fixed</title></ui-item>" +
		"</p></s>" +
		"<s><n>User-user-u1</n><p><n>Enabled</n><v>1</v></p><p><n>selector</n><v>.cbp</v></p>" +
		"<p><n>color</n><v>red</v></p><p><n>border-width</n><v>2</v></p></s>" +
		"<s><n>Names</n><p><n>Show Surname Counts</n><v>1</v></p></s>" +
		"<s><n>Date Strings 1</n><p><n>January</n><v>Jan.</v></p><p><n>May</n><v>May</v></p></s>" +
		"</sdf>";

	/// <summary>
	/// One logs folder for every conversion: the conversion logger keeps the path it was first given.
	/// </summary>
	private static readonly string kLogsFolderPath = SampleSite.NewFolder("sdf-logs");

	private const string kNewFile =
		"<gsfile version='5.15.0.0'><p k='main.site-title' v=''/>" +
		"<p k='user-items.user-items' v=''><p k='item-page'><p k='item.title' v='Main Page'/><p k='item.pageset' v='pageset-mainpage'/></p></p>" +
		"</gsfile>";

	/// <summary>
	/// An old document with properties, page set scripts, items of several kinds and a user style,
	/// converted into a new settings file.
	/// </summary>
	[Fact]
	public void OldSettingsAreConvertedIntoANewFile()
	{
		string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs-sdf-" + Guid.NewGuid().ToString("N"))).FullName;
		try
		{
			Directory.CreateDirectory(Path.Combine(folder, "photos"));
			File.WriteAllText(Path.Combine(folder, "photos", "ann.jpg"), "jpeg");
			string sdfPath = Path.Combine(folder, "old.sdf");
			File.WriteAllText(sdfPath, kSdf);
			string gsPath = Path.Combine(folder, "old.gsfile");
			File.WriteAllText(gsPath, kNewFile);
			ApplicationInformation.RtPath ??= new RuntimeConfigurationPath("Runtime");
			ApplicationInformation.LogsFolderPath = kLogsFolderPath;

			var file = new PropertyFile(gsPath);
			var pc = new PropertiesContext(file, new PropertyDefinitions(), new GedSitePaths { BasePath = gsPath }, null!);
			var converter = new SdfConverter(pc, sdfPath);
			converter.Convert();

			// Simple properties, with the invert and language modifiers.
			Assert.Equal("Old Site", file.GetValueString("main.site-title", false));
			Assert.Equal("0", file.GetValueString("people.show-non-primary-parents", false));
			Assert.Equal("en-us", file.GetValueString("language.site-language", false));
			Assert.Equal("en-us", file.GetValueString("language.sentence-language", false));
			// Page set scripts by the script map, an unknown one as Standard; old class names in texts.
			Assert.Equal("Welcome", file.GetValueString("pageset-default.header-script", false));
			Assert.Equal("Standard", file.GetValueString("pageset-default.menu-script", false));
			Assert.Equal("<img class=\"gs-img-left x\" src=\"a.jpg\">", file.GetValueString("pageset-default.extra-footer", false));

			// The converted main page replaces the template's; the chart gets a page of its own.
			var pages = file.GetValueElement("user-items.user-items")!.SelectNodes("p[@k='item-page']")!;
			Assert.Equal(2, pages.Count);
			var main = (XmlElement)pages[0]!;
			Assert.Equal("Welcome", file.GetValueString(main, "item.title", false));
			Assert.Equal("home", file.GetValueString(main, "item.filename", false));
			Assert.Equal("menubar", file.GetValueString(main, "item.menu", false));
			Assert.Equal("pageset-mainpage", file.GetValueString(main, "item.pageset", false));
			Assert.Equal("<p class=\"gs-img-right\">Hi</p>", file.GetValueString(main, "item.main-content", false));
			var text = file.GetValueElement(main, "item-text")!;
			Assert.Equal("On the page", file.GetValueString(text, "item.text", false));
			Assert.Equal("extra", file.GetValueString(text, "item.page-section", false));

			var chartPage = (XmlElement)pages[1]!;
			Assert.Equal("desc", file.GetValueString(chartPage, "item.filename", false));
			Assert.Equal("pageset-chartpage", file.GetValueString(chartPage, "item.pageset", false));
			Assert.Equal("top", file.GetValueString(chartPage, "item.menu", false));
			Assert.Equal("12", file.GetValueString(chartPage, "item.subject", false));
			var chart = file.GetValueElement(chartPage, "item-box-descendant")!;
			Assert.Equal("[S]", file.GetValueString(chart, "item.title", false));
			Assert.Equal("99", file.GetValueString(chart, "chart.max-generations", false));
			Assert.Equal("180", file.GetValueString(chart, "item-box-geometry.width", false));

			// The picture is copied into the new input folder; a missing one is left out, as are
			// the place index and an item type with no converter.
			var image = file.GetValueElement("user-items.user-items")!.SelectSingleNode("p[@k='item-image']") as XmlElement;
			Assert.NotNull(image);
			Assert.Equal(Path.Combine("ui", "ann.jpg"), file.GetValueString(image!, "item.image", false));
			Assert.Equal("sidebar", file.GetValueString(image!, "item.page-section", false));
			Assert.Equal("left", file.GetValueString(image!, "item.clear", false));
			Assert.True(File.Exists(Path.Combine(folder, "old-i", "ui", "ann.jpg")));
			Assert.Equal(3, file.GetValueElement("user-items.user-items")!.SelectNodes("p")!.Count);

			// The structured user style, after the predefined one.
			var styles = file.GetValueElement("user-styles")!.SelectNodes("p[@k='user-style']")!;
			Assert.Equal(2, styles.Count);
			Assert.Equal(".gs-c-box", file.GetValueString((XmlElement)styles[1]!, "user-style.selector-1", false));
			Assert.Equal("color:red; border-width:2px; ", file.GetValueString((XmlElement)styles[1]!, "user-style.parameters-1", false));

			// The log names what was not converted.
			string log = File.ReadAllText(SdfConverter.LogFilePath);
			Assert.Contains("unrecognized TMG language 'Klingon'", log);
			Assert.Contains("photos", log);
			Assert.Contains("GedSite does not implement a place index", log);
			Assert.Contains("Item 'Fixed' of type 'Locked' is not converted", log);
			Assert.Contains("Names.Show Surname Counts is not supported", log);
			Assert.Contains("Strings Comparison with 'English (U.S.) - Standard'", log);
			Assert.Contains("Date Strings 1.January default is 'January', SDF value is 'Jan.'", log);
			Assert.Contains("1 Strings differences", log);
			Assert.Contains("4 user items converted", log);

			// XML that is no old settings document is refused.
			Assert.Throws<XmlException>(() => new SdfConverter(pc, gsPath));
		}
		finally
		{
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// An untitled pedigree of all generations with a page of its own, and a page of table rows,
	/// converted into the sample's settings and built by the program with -mx.
	/// </summary>
	[Fact]
	public void AConvertedPedigreeAndTableRowsAreBuilt()
	{
		string folder = SampleSite.CopySample("sdf-pedigree");
		string path = Path.Combine(folder, "sample.gsfile");
		string sdfPath = Path.Combine(folder, "old.sdf");
		File.WriteAllText(sdfPath, "<sdf><s><n>User Items</n><p><n>Items</n>" +
			"<ui-item t=\"Chart\" st=\"Indented Pedigree\"><enabled>1</enabled><subjectid>3</subjectid><generations>All</generations><url>ped.htm</url></ui-item>" +
			"<ui-item t=\"SubPage\"><title>Rows</title><enabled>1</enabled><url>rows.htm</url>" +
			"<ui-item t=\"Row\"><enabled>1</enabled><cells>1</cells><c1>Name</c1></ui-item>" +
			"<ui-item t=\"Row\"><enabled>1</enabled><row-type>Data</row-type><cells>1</cells><c1>John</c1></ui-item></ui-item>" +
			"</p></s></sdf>");
		ApplicationInformation.RtPath ??= new RuntimeConfigurationPath("Runtime");
		ApplicationInformation.LogsFolderPath = kLogsFolderPath;
		var file = new PropertyFile(path);
		new SdfConverter(new PropertiesContext(file, new PropertyDefinitions(), new GedSitePaths { BasePath = path }, null!), sdfPath).Convert();
		file.Save();

		// The rows are one text item holding a table.
		var rows = file.GetValueElement("user-items.user-items")!.SelectSingleNode("p[p[@k='item.title' and @v='Rows']]") as XmlElement;
		Assert.Single(rows!.SelectNodes("p[@k='item-text']")!);
		Assert.Equal("<table><tr><th>Name</th></tr><tr><td>John</td></tr></table>", file.GetValueString(file.GetValueElement(rows, "item-text")!, "item.text", false));
		Assert.Equal(0, SampleSite.MakeSiteAndExit(folder, path));

		// The pedigree page has its subject's name and both of his parents.
		string page = File.ReadAllText(Path.Combine(folder, "sample-o", "up", "ped.htm"));
		Assert.Contains("<title>William Henry Smith", page);
		Assert.Contains("<h1 class=\"gs-page-title\">William Henry Smith", page);
		Assert.Contains("John Smith</a>", page);
		Assert.Contains("Mary Jones</a>", page);
		Assert.DoesNotContain("[S]", page);
		Assert.Contains("<table><tr><th>Name</th></tr><tr><td>John</td></tr></table>", File.ReadAllText(Path.Combine(folder, "sample-o", "up", "rows.htm")));
	}

	/// <summary>
	/// An old list of people that excludes flag Branch values A and B, and a recent index of two
	/// weeks, converted: the list keeps the other people and the index those changed in two weeks.
	/// </summary>
	[Fact]
	public void AnOldExcludeFlagFilterAndAWeeksIndexKeepTheRightPeople()
	{
		string folder = SampleSite.NewFolder("sdf-filters");
		string sdfPath = Path.Combine(folder, "old.sdf"), gsPath = Path.Combine(folder, "old.gsfile");
		File.WriteAllText(sdfPath, "<sdf><s><n>User Items</n><p><n>Items</n>" +
			"<ui-item t=\"LoP\"><title>Others</title><enabled>1</enabled><flag-label>Branch</flag-label><flag-include>Exclude</flag-include><flag-values>AB</flag-values></ui-item>" +
			"<ui-item t=\"Custom Index\" st=\"1\"><title>Recent</title><enabled>1</enabled><since-type>Number of Weeks</since-type><periods>2</periods></ui-item>" +
			"</p></s></sdf>");
		File.WriteAllText(gsPath, kNewFile);
		ApplicationInformation.RtPath ??= new RuntimeConfigurationPath("Runtime");
		ApplicationInformation.LogsFolderPath = kLogsFolderPath;
		var pc = new PropertiesContext(new PropertyFile(gsPath), new PropertyDefinitions(), new GedSitePaths { BasePath = gsPath }, null!);
		new SdfConverter(pc, sdfPath).Convert();

		// Branch A changed 3 days ago, C 10 days ago, B 20 days ago; the fourth has neither.
		var people = Enumerable.Range(1, 4).Select(id => new Person(id)).ToList();
		for (int i = 0; i < 3; i++)
		{
			people[i].Attributes["Branch"] = "ACB".Substring(i, 1);
			people[i].ChangeDate = new DateTimeDepth(DateTime.Now.AddDays(-new[] { 3, 10, 20 }[i]), DateDepth.Date);
		}
		int[] Kept(XmlNode tree) => people.Where(CriteriaTree.GetFilter(pc, (XmlElement)tree).Evaluate).Select(p => p.ID).ToArray();
		var trees = pc.File.DocumentElement.SelectNodes("//p[@k='criteria-tree']")!;
		Assert.Equal(new[] { 2, 4 }, Kept(trees[0]!));
		Assert.Equal(new[] { 1, 2 }, Kept(trees[1]!));
	}

	/// <summary>
	/// An old calendar whose events exclude flag Branch values A and B, converted and its events
	/// opened in the editor: the People tree shows the criterion by its title and kind.
	/// </summary>
	[Fact]
	public void AnOldFlagFilterShowsItsCriterionInTheEditorsTree()
	{
		PropertyControlsTests.EnsureDisplay();
		string folder = SampleSite.NewFolder("sdf-flag-tree");
		string sdfPath = Path.Combine(folder, "old.sdf"), gsPath = Path.Combine(folder, "old.gsfile");
		File.WriteAllText(sdfPath, "<sdf><s><n>User Items</n><p><n>Items</n><ui-item t=\"Calendar\"><title>Days</title><enabled>1</enabled><subitems>" +
			"<cal-item t=\"events\"><title>Others</title><flag-label>Branch</flag-label><flag-include>Exclude</flag-include><flag-values>AB</flag-values></cal-item>" +
			"</subitems></ui-item></p></s></sdf>");
		File.WriteAllText(gsPath, kNewFile);
		ApplicationInformation.RtPath ??= new RuntimeConfigurationPath("Runtime");
		ApplicationInformation.LogsFolderPath = kLogsFolderPath;
		var pc = PropertyControlsTests.NewContext(new PropertyFile(gsPath), new GedSitePaths { BasePath = gsPath });
		new SdfConverter(pc, sdfPath).Convert();

		pc.ParentElement = (XmlElement)pc.File.DocumentElement.SelectSingleNode("//p[@k='item-calendar-events']")!;
		pc.DefinitionsGroupKey = "item-calendar-events";
		using var window = new Form();
		var tree = PropertyControlsTests.ShowEditor(window, pc).GetControlByKey("criteria-tree")!;
		Assert.Equal("Branch Does not match [AB] (Person Attribute)", PropertyControlsTests.All(tree).OfType<TreeView>().Single().Nodes[0].Text);
	}
}
