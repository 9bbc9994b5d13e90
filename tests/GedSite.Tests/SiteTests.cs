using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Utility;
using GedSite.Gedcom;
using GedSite.Wizards;
using Xunit;
using static GedSite.Tests.SampleSite;

namespace GedSite.Tests;

/// <summary>
/// The repository's sample, copied into a folder of each test's own, and the program started on it
/// with -mx.
/// </summary>
internal static class SampleSite
{
	/// <summary>The repository's folder, the one that holds samples/sample.ged.</summary>
	public static string RepoFolder
	{
		get
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			while (folder != null && !File.Exists(Path.Combine(folder, "samples", "sample.ged")))
				folder = Path.GetDirectoryName(folder);
			Assert.NotNull(folder);
			return folder;
		}
	}

	/// <summary>
	/// An empty folder of the given name under the test build's folder, so that suites of other
	/// checkouts run at the same time have folders of their own.
	/// </summary>
	public static string NewFolder(string name)
	{
		string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site-tests", name);
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>A new folder of the given name holding a copy of the sample's files.</summary>
	public static string CopySample(string name)
	{
		string folder = NewFolder(name);
		foreach (string file in Directory.GetFiles(Path.Combine(RepoFolder, "samples")))
			File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
		return folder;
	}

	/// <summary>
	/// Starts the program as the README does, on a settings file of the folder with -mx, and
	/// returns its exit code; the log goes to the folder's "data".
	/// </summary>
	public static int MakeSiteAndExit(string folder, string settings)
	{
		string exe = Path.Combine(RepoFolder, "GedSite", "bin", "Debug", "net48", "GedSite.exe");
		var start = new ProcessStartInfo("xvfb-run", $"-a mono \"{exe}\" \"{Path.Combine(folder, settings)}\" -mx")
		{
			UseShellExecute = false,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(folder, "data");
		using (Process process = Process.Start(start)!)
		{
			process.StandardOutput.ReadToEndAsync();
			process.StandardError.ReadToEndAsync();
			Assert.True(process.WaitForExit(180000), "the program did not exit");
			return process.ExitCode;
		}
	}
}

/// <summary>
/// Make Site: the sample site made by the program started with -mx, and the choice of the people
/// who go on the site.
/// </summary>
[Collection("Database")]
public class SiteTests
{
	/// <summary>
	/// Copies the sample into a new folder, edits its settings file, makes the site with -mx and
	/// returns the site's folder.
	/// </summary>
	static string MakeSample(string name, Func<string, string> edit)
	{
		string folder = CopySample(name);
		string gsfile = Path.Combine(folder, "sample.gsfile");
		File.WriteAllText(gsfile, edit(File.ReadAllText(gsfile)));
		Assert.Equal(0, MakeSiteAndExit(folder, "sample.gsfile"));
		return Path.Combine(folder, "sample-o");
	}

	[Fact]
	public void MakeSiteFromTheCommandLineWritesThePeopleTheirEventsSourcesAndIndexes()
	{
		string site = MakeSample("mx", s => s);
		string Page(string path) => File.ReadAllText(Path.Combine(site, path));

		// The root page sends the browser to the main page, which links the indexes.
		Assert.Contains("url=up/index.htm", Page("index.htm"));
		string main = Page(Path.Combine("up", "index.htm"));
		Assert.Contains("<title>Main Page</title>", main);
		Assert.Contains("href=\"../up/ni1.htm\"", main);
		Assert.Contains("href=\"../st/gs-site.css", main);
		// The subtitle is not included unless asked for.
		Assert.DoesNotContain("gs-site-subtitle", main);

		// A person page: the person, the events as sentences with citation markers, the family,
		// and the numbered citation list that names the source.
		string people = Page(Path.Combine("g1", "p1.htm"));
		Assert.Contains("<div class=\"gs-person\" id=\"i1\">", people);
		Assert.Contains("John Smith <span class=\"gs-lifespan\">(12 Mar 1850 - 3 Nov 1920)</span>", people);
		Assert.Contains("birth on 12 Mar 1850 in Springfield, Sangamon, Illinois, USA.<sup><a href=\"#i1.1\">1</a></sup>", people);
		Assert.Contains("<li id=\"i1.1\">[<a href=\"../sp/s1.htm#s1\">S1</a>] First Parish Church, Springfield Parish Register, Baptisms 1850, folio 12</li>", people);
		Assert.Contains("<a href=\"#i3\">William Henry Smith</a>", people);
		// The living person is left out.
		Assert.DoesNotContain("id=\"i6\"", people);

		// The name index and the source page.
		Assert.Contains("<li id=\"i1\"><a href=\"../g1/p1.htm#i1\">Smith, John</a> (12 Mar 1850 - 3 Nov 1920)", Page(Path.Combine("up", "ni1.htm")));
		// Each surname character's list and item are closed before the next character, and the index list at the end.
		Assert.Contains("Jones</a></li></ul></li><li id=\"ci83\">S<ul class=\"gs-surname-list\"><li><a href=\"../up/ni1.htm#s3\">Smith</a></li></ul></li></ul>", Page(Path.Combine("up", "si1.htm")));
		Assert.Contains("Springfield Parish Register", Page(Path.Combine("sp", "s1.htm")));

		// The style sheet is compiled: base styles first, the theme's settings filled in.
		string css = Page(Path.Combine("st", "gs-site.css"));
		Assert.Contains("#gs-container", css);
		Assert.Contains("#gs-header { background: #1f4e79;", css);
		Assert.DoesNotContain("<%", css);
	}

	[Fact]
	public void TheSiteSubtitleIsOnThePagesWhenIncluded()
	{
		string site = MakeSample("subtitle", s => s.Replace("<p k=\"main.site-title\" v=\"The Smith Family\" />",
			"<p k=\"main.site-title\" v=\"The Smith Family\" /><p k=\"main.include-subtitle\" v=\"1\" /><p k=\"main.site-subtitle\" v=\"Smiths of Springfield\" />"));
		foreach (string page in new[] { Path.Combine("up", "index.htm"), Path.Combine("g1", "p1.htm") })
			Assert.Contains("<div class=\"gs-site-subtitle\">Smiths of Springfield</div>", File.ReadAllText(Path.Combine(site, page)));
	}

	[Fact]
	public void TheDefaultSentenceShowsTheValueAndTheNoteTheTagHolds()
	{
		// With no sentence of its own the settings file takes the default of the definitions.
		string site = MakeSample("default-sentence", s => System.Text.RegularExpressions.Regex.Replace(s, "<p k=\"format.default-sentence\"[^>]*>", ""));
		string people = File.ReadAllText(Path.Combine(site, "g1", "p1.htm"));
		Assert.Contains("occupation Blacksmith from 1872 to 1915 in Springfield", people);
		Assert.Contains("note. John Smith kept the blacksmith's shop on Main Street for more than forty years.<br/>He was known", people);
	}

	[Fact]
	public void MakeSiteFromTheCommandLineEndsWithAnErrorCodeWhenTheDataFileIsMissing()
	{
		string folder = NewFolder("mx-missing");
		string settings = File.ReadAllText(Path.Combine(RepoFolder, "samples", "sample.gsfile"));
		File.WriteAllText(Path.Combine(folder, "missing.gsfile"), settings.Replace("sample.ged", "missing.ged"));
		Assert.Equal(1, MakeSiteAndExit(folder, "missing.gsfile"));
		Assert.Contains("missing.ged", File.ReadAllText(Path.Combine(folder, "data", "GedSite", "Logs", "GedSite.log")));
	}

	[Fact]
	public void PersonEntryAndUserItemsOnTheSampleSite()
	{
		const string on = "<p k=\"item.enabled\" v=\"1\" />";
		string site = MakeSample("items", s => s
			.Replace("\"places.place-info-pages\" v=\"0\"", "\"places.place-info-pages\" v=\"1\"")
			.Replace("<p k=\"person-entry.pe-items\" v=\"\">", "<p k=\"person-entry.pe-items\" v=\"\"><p k=\"pe-item-attribute\">" + on
				+ "<p k=\"pe-item-attribute.name\" v=\"Website\" /></p><p k=\"pe-item-breadcrumb\">" + on + "<p k=\"item.progenitor\" v=\"1\" />"
				+ "<p k=\"pe-item-breadcrumb.format\" v=\"daboville\" /><p k=\"pe-item-breadcrumb.linked\" v=\"1\" /><p k=\"pe-item-breadcrumb.generation-format\" v=\"none\" /></p>")
			.Replace("<p k=\"user-items.user-items\" v=\"\">", "<p k=\"user-items.user-items\" v=\"\"><p k=\"item-exhibit-gallery\">" + on
				+ "<p k=\"item.filename\" v=\"gallery\" /><p k=\"item.pageset\" v=\"pageset-userpage\" /><p k=\"item-gallery-exhibits.parent-person\" v=\"1\" /></p>"
				+ "<p k=\"item-custom-index\">" + on + "<p k=\"item.pageset\" v=\"pageset-userpage\" /><p k=\"item-custom-index-main.folder\" v=\"wi\" /></p>"));
		string Page(string path) => File.ReadAllText(Path.Combine(site, path));

		// An attribute nobody has adds nothing (the build went on); Anna's line runs from the
		// progenitor (linked) to her, the second child (not linked).
		string people = Page(Path.Combine("g1", "p1.htm"));
		Assert.Contains("<span class=\"gs-dline gs-dline-number\"><a href=\"#i1\">1</a>.2</span>", people);
		// A place with coordinates links to its place page.
		Assert.Contains("Springfield, Sangamon, Illinois, USA<a class=\"gs-pl gs-pl-ip\" href=\"../up/pi1.htm\"", people);
		Assert.Contains("39.8017", Page(Path.Combine("up", "pi1.htm")));
		// The gallery shows the person's photo, opening it in the lightbox.
		Assert.Contains("<a href=\"../ex/sample-photo.png\" class=\"gs-lightbox\">", Page(Path.Combine("up", "gallery.htm")));
		// A custom index with no filter trees lists everyone.
		Assert.Contains("Smith, John</a>", Page(Path.Combine("wi", "ni1.htm")));
	}

	[Fact]
	public void AncestryExhibitsDownloadedIntoTheMediaFolderAreShownAndCopied()
	{
		// Mary's exhibit has Ancestry's address, Anna's an empty FILE; Download Media put both
		// into the media folder under their object IDs.
		string folder = CopySample("ancestry");
		Directory.CreateDirectory(Path.Combine(folder, "media"));
		foreach (string id in new[] { "1111", "2222" })
			File.Copy(Path.Combine(folder, "sample-photo.png"), Path.Combine(folder, "media", id + ".jpg"));
		string ged = File.ReadAllText(Path.Combine(folder, "sample.ged"))
			.Replace("1 FAMS @F1@\n0 @I3@", "1 OBJE @M2@\n1 FAMS @F1@\n0 @I3@").Replace("2 PEDI adopted\n", "2 PEDI adopted\n1 OBJE @M3@\n")
			.Replace("0 TRLR", "0 @M2@ OBJE\n1 FILE https://mediasvc.ancestry.com/v2/image/namespaces/1093/media/1111.jpg?client=Trees\n2 FORM jpg\n2 TITL Mary\n1 _OID 1111\n"
				+ "0 @M3@ OBJE\n1 FILE\n2 FORM jpg\n2 TITL Anna\n1 _OID 2222\n0 TRLR");
		File.WriteAllText(Path.Combine(folder, "sample.ged"), ged);
		string gsfile = Path.Combine(folder, "sample.gsfile");
		File.WriteAllText(gsfile, File.ReadAllText(gsfile)
			.Replace("<p k=\"gendex.gendex\"", "<p k=\"exhibits.media-folder\" v=\"" + Path.Combine(folder, "media") + "\" /><p k=\"gendex.gendex\"")
			.Replace("<p k=\"user-items.user-items\" v=\"\">", "<p k=\"user-items.user-items\" v=\"\"><p k=\"item-exhibit-gallery\"><p k=\"item.enabled\" v=\"1\" />"
				+ "<p k=\"item.filename\" v=\"gallery\" /><p k=\"item.pageset\" v=\"pageset-userpage\" /><p k=\"item-gallery-exhibits.parent-person\" v=\"1\" /></p>"));
		Assert.Equal(0, MakeSiteAndExit(folder, "sample.gsfile"));
		string site = Path.Combine(folder, "sample-o");

		string people = File.ReadAllText(Path.Combine(site, "g1", "p1.htm"));
		string gallery = File.ReadAllText(Path.Combine(site, "up", "gallery.htm"));
		foreach (string id in new[] { "1111", "2222" })
		{
			Assert.Contains("<img src=\"../ex/" + id + ".jpg\"", people);
			Assert.Contains("<a href=\"../ex/" + id + ".jpg\" class=\"gs-lightbox\">", gallery);
			Assert.True(File.Exists(Path.Combine(site, "ex", id + ".jpg")));
		}
	}

	[Fact]
	public void NameIconsGoOnTheSubjectParentAndChildNamesOfThePersonPage()
	{
		static string Icon(string place) => "<p k=\"item-name-icon\"><p k=\"item.enabled\" v=\"1\" /><p k=\"item-name-icon.image\" v=\"ui/" + place
			+ ".png\" /><p k=\"item-name-icon.loc-" + place + "-name\" v=\"1\" /></p>";
		string site = MakeSample("name-icons", s => s
			.Replace("<p k=\"citation-repositories\"", "<p k=\"name-icons.name-icons\" v=\"\">" + Icon("subject") + Icon("parent") + Icon("child") + "</p><p k=\"citation-repositories\"")
			.Replace("<p k=\"pe-item-tag-set-body\">", "<p k=\"pe-item-parent-section\"><p k=\"item.enabled\" v=\"1\" /></p><p k=\"pe-item-tag-set-body\">"));
		string people = File.ReadAllText(Path.Combine(site, "g1", "p1.htm"));

		// Each place has its own icon: John's heading, John as William's father, William as John's child.
		Assert.Contains("<h2 class=\"gs-person-name\">John Smith<img class=\"gs-name-icon-after\" alt=\"\" src=\"../ui/subject.png\">", people);
		Assert.Contains("<span class=\"gs-pe-parent-name\"><a href=\"#i1\">John Smith</a><img class=\"gs-name-icon-after\" alt=\"\" src=\"../ui/parent.png\"></span>", people);
		Assert.Contains("<span class=\"gs-pe-child-name\"><a href=\"#i3\">William Henry Smith</a><img class=\"gs-name-icon-after\" alt=\"\" src=\"../ui/child.png\"></span>", people);
	}

	[Fact]
	public void ALinksEntryShowsItsUrlLinkToEveryoneAndItsPersonLinkWhereItsFilterMatches()
	{
		// One person a page; the person link to William is for Anna (ID 4) only.
		string site = MakeSample("links", s => s.Replace("\"page-sizes.people-per-page\" v=\"100\"", "\"page-sizes.people-per-page\" v=\"1\"")
			.Replace("<p k=\"person-entry.pe-items\" v=\"\">", "<p k=\"person-entry.pe-items\" v=\"\"><p k=\"pe-item-links\"><p k=\"item.enabled\" v=\"1\" />"
				+ "<p k=\"pe-item-links-list\" v=\"\"><p k=\"pe-item-link\"><p k=\"item.enabled\" v=\"1\" /><p k=\"item.title\" v=\"Family Site\" />"
				+ "<p k=\"item.url\" v=\"https://example.org/\" /></p><p k=\"pe-item-link-person\"><p k=\"item.enabled\" v=\"1\" /><p k=\"item.title\" v=\"Brother\" />"
				+ "<p k=\"item.id\" v=\"3\" /><p k=\"criteria-tree\" v=\"\"><p k=\"criteria-person-id\"><p k=\"item.enabled\" v=\"1\" />"
				+ "<p k=\"criteria.count-numeric\" v=\"4\" /><p k=\"criteria-person-id.operator\" v=\"eq\" /></p></p></p></p></p>"));
		string john = File.ReadAllText(Path.Combine(site, "g1", "p1.htm"));
		string anna = File.ReadAllText(Path.Combine(site, "g1", "p4.htm"));

		Assert.Contains("<a href=\"https://example.org/\">Family Site</a>", john);
		Assert.DoesNotContain("Brother", john);
		Assert.Contains("<a href=\"https://example.org/\">Family Site</a>", anna);
		Assert.Contains("<a href=\"../g1/p3.htm#i3\">Brother</a>", anna);
	}

	[Fact]
	public void APersonWithNoExhibitGetsTheFirstEnabledSilhouette()
	{
		static string Silhouette(string enabled, string image) => "<p k=\"pe-item-silhouette\"><p k=\"item.enabled\" v=\"" + enabled
			+ "\" /><p k=\"pe-item-silhouette.image\" v=\"ui/" + image + ".png\" /><p k=\"pe-item-silhouette.width\" v=\"40\" />"
			+ "<p k=\"pe-item-silhouette.height\" v=\"50\" /><p k=\"pe-item-silhouette.tool-tip\" v=\"No photo\" /></p>";
		string site = MakeSample("silhouette", s => s.Replace("<p k=\"item.title\" v=\"Person Exhibits\" />", "<p k=\"item.title\" v=\"Person Exhibits\" />"
			+ "<p k=\"pe-item-silhouettes\" v=\"\">" + Silhouette("0", "off") + Silhouette("1", "first") + Silhouette("1", "second") + "</p>"));
		string people = File.ReadAllText(Path.Combine(site, "g1", "p1.htm"));

		// Mary has no exhibit, John has his photo.
		string silhouette = "<div class=\"gs-exhibits gs-exhibits-person\"><img class=\"gs-silhouette\" src=\"../ui/first.png\" alt=\"\" width=\"40\" height=\"50\" title=\"No photo\"></div>";
		Assert.Contains(silhouette, people.Substring(people.IndexOf("id=\"i2\"")));
		Assert.DoesNotContain(silhouette, people.Substring(0, people.IndexOf("id=\"i2\"")));
	}

	static PropertiesContext NewContext(string folder, string settings)
	{
		var runtime = new FolderSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime"));
		ApplicationInformation.RtPath = new RuntimeConfigurationPath("Runtime");
		string path = Path.Combine(folder, "filter.gsfile");
		File.WriteAllText(path, "<gsfile version=\"5.15.0.0\">" + File.ReadAllText(Path.Combine(RepoFolder, "samples", "sample.gsfile"))
			.Split(new[] { "<gsfile version=\"5.15.0.0\">" }, StringSplitOptions.None)[1].Replace("</gsfile>", settings + "</gsfile>"));
		var file = new PropertyFile(path);
		return new PropertiesContext(file, new PropertyDefinitions(runtime.GetFilePath(@"Properties\definitions.xml")),
			new GedSitePaths { BasePath = path }, runtime);
	}

	/// <summary>The IDs of the people included by a site build's people filter.</summary>
	static int[] Included(PropertiesContext pc, bool propertiesLoaded)
	{
		bool loaded = ApplicationInformation.PropertiesLoaded;
		ApplicationInformation.PropertiesLoaded = propertiesLoaded;
		try
		{
			// The site maker takes the main window as owner only for its TMG text handler; an
			// uninitialized one has none and needs no display.
			object owner = FormatterServices.GetUninitializedObject(typeof(FormMain));
			using ((IDisposable)Activator.CreateInstance(typeof(SiteMakerAsync), owner, pc, true)!)
			{
			}
			return Database.People.Where(p => p.Included == PersonIncluded.Included).Select(p => p.ID).ToArray();
		}
		finally
		{
			ApplicationInformation.PropertiesLoaded = loaded;
		}
	}

	[Fact]
	public void PeopleFilterExcludesTheLivingThenAppliesTheCriteriaTreeAndAPreviewKeepsTenPeople()
	{
		string folder = NewFolder("filter");
		// Twelve people: Ann (1) is living, the others died; odd IDs are women.
		var ged = new System.Text.StringBuilder("0 HEAD\n1 CHAR UTF-8\n");
		for (int id = 1; id <= 12; id++)
		{
			ged.Append($"0 @I{id}@ INDI\n1 NAME Person{id} /Test/\n1 SEX {(id % 2 == 1 ? "F" : "M")}\n1 BIRT\n2 DATE {(id == 1 ? 1990 : 1800 + id)}\n");
			if (id != 1)
				ged.Append($"1 DEAT\n2 DATE {1870 + id}\n");
		}
		ged.Append("0 TRLR\n");
		string gedPath = Path.Combine(folder, "filter.ged");
		File.WriteAllText(gedPath, ged.ToString());
		GedcomLoader.Load(gedPath, "from-file");
		Assert.True(Database.People[1].Living);

		// Living people are excluded, then the criteria tree keeps the women.
		var women = NewContext(folder, "<p k=\"criteria-tree\"><p k=\"criteria-person-gender\"><p k=\"criteria.gender\" v=\"F\"/></p></p>");
		Assert.Equal(new[] { 3, 5, 7, 9, 11 }, Included(women, true));
		// The limited-details flag follows the living flag, whether included or not.
		Assert.Equal(PersonLimited.Limited, Database.People[1].Limited);
		Assert.Equal(PersonLimited.Normal, Database.People[3].Limited);

		// Without the criteria tree everyone but the living person is in.
		var everyone = NewContext(folder, string.Empty);
		Assert.Equal(Enumerable.Range(2, 11).ToArray(), Included(everyone, true));
		// The living person has no page, so where others' pages name her there is no link.
		Assert.Equal(string.Empty, new OutputContext(everyone).PersonLink.GetFullHRef(1));

		// With no properties loaded the build is a preview: the living person stays out and only
		// the first ten of those still included are kept; the criteria tree is not applied.
		Assert.Equal(Enumerable.Range(2, 10).ToArray(), Included(women, false));
	}

	[Fact]
	public void MapEditorWritesItsEditAndViewPagesWithTheItemsMapScriptAndTheFieldsItReadsBack()
	{
		var pc = NewContext(NewFolder("map-editor"), "<p k=\"item-map\"><p k=\"item-map-main.width\" v=\"500\"/><p k=\"item-map-main.height\" v=\"350\"/>" +
			"<p k=\"item-map-map.center-latitude\" v=\"51.5\"/><p k=\"item-map-map.center-longitude\" v=\"-0.12\"/><p k=\"item-map-map.map-zoom\" v=\"6\"/>" +
			"<p k=\"item-map-map.map-type\" v=\"roadmap\"/><p k=\"item-map-map.map-script\" v=\"map.mapItems.addMarker({name:'York'});\"/></p>");
		pc.ParentElement = (XmlElement)pc.File.DocumentElement.SelectSingleNode("p[@k='item-map']")!;
		var handler = new MapDialogHandler(pc, "item-map", false);

		// What Map Editor > Edit and > View do before the editor window opens.
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		var oc = new OutputContext(pc);
		typeof(MapDialogHandler).GetField("_userItemMap", flags)!.SetValue(handler, UserItemFactory.GetFactory().Create(oc, pc, pc.ParentElement));
		string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gsMapEditor")).FullName;
		foreach (var mode in new[] { GedSite.UserItems.MapEditorMode.Edit, GedSite.UserItems.MapEditorMode.Preview })
		{
			typeof(MapDialogHandler).GetField("_mode", flags)!.SetValue(handler, mode);
			typeof(MapDialogHandler).GetMethod("CreateHtmlDocument", flags)!.Invoke(handler, new object[] { oc });
			string page = File.ReadAllText(Path.Combine(folder, mode == GedSite.UserItems.MapEditorMode.Edit ? "map-edit.htm" : "map-view.htm"));
			Assert.DoesNotContain("%%", page);
			Assert.Contains("<div id=\"map\" style=\"width:500px;height:350px;\"></div>", page);
			Assert.Contains("new ssGoogleMap({elementID:'map',center:{y:51.5,x:-0.12},zoom:6,mapType:'Roadmap'});map.mapItems.addMarker({name:'York'});", page);
			Assert.Contains("libraries=drawing&amp;key=", page);
			Assert.All(new[] { "jquery.min.js", "map-view.min.js" }, js => Assert.Contains("<script src=\"../" + js + "\">", page));
			if (mode == GedSite.UserItems.MapEditorMode.Edit)
				Assert.All(new[] { "mapcenter", "maptype", "mapzoom", "mapscript", "function saveMapEditorProperties()" }, s => Assert.Contains(s, page));
		}
	}
}

/// <summary>
/// Items put into the settings file by a wizard, a dialog handler, an SDF conversion and the
/// editor's Add, and the site the program started with -mx makes from it.
/// </summary>
public sealed class NewItemsSite
{
	public NewItemsSite()
	{
		string folder = CopySample("new-items");
		string path = Path.Combine(folder, "sample.gsfile");
		var runtime = new FolderSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime"));
		var file = new PropertyFile(path);
		var pc = new PropertiesContext(file, new PropertyDefinitions(runtime.GetFilePath(@"Properties\definitions.xml")), new GedSitePaths { BasePath = path }, runtime);
		XmlElement Add(XmlElement parent, string kind)
		{
			// As the editor's Add leaves a new item.
			var item = (XmlElement)parent.AppendChild(parent.OwnerDocument!.CreateElement("p"))!;
			item.SetAttribute("k", kind);
			file.EnableItems(item);
			return item;
		}

		var data = file.DocumentElement.OwnerDocument!.CreateElement("p");
		data.SetAttribute("k", "wizard-add-pedigree");
		file.SetPropertyValue(data, "item.title", "Smith Pedigree");
		file.SetPropertyValue(data, "chart.subject", "3");
		file.SetPropertyValue(data, "wizard-chart-type.type", "indented");
		new WizardFactory().GetWizard(pc, data).Apply(pc, data);
		data = file.DocumentElement.OwnerDocument!.CreateElement("p");
		data.SetAttribute("k", "wizard-add-lop-early-death");
		file.SetPropertyValue(data, "item.title", "Deaths & Burials");
		file.SetPropertyValue(data, "criteria.count-years", "90");
		new WizardFactory().GetWizard(pc, data).Apply(pc, data);
		// Two data items whose titles differ only in case.
		foreach (string title in new[] { "Notes", "notes" })
			file.SetPropertyValue(Add(file.GetValueElement("user-items.user-items")!, "item-data"), "item.title", title);

		// The table, moved up before the body item, takes the tags first.
		var peItems = file.GetValueElement("person-entry.pe-items")!;
		pc.ParentElement = (XmlElement)peItems.PrependChild(Add(peItems, "pe-item-tag-set-table"))!;
		file.SetPropertyValue(pc.ParentElement, "item.title", "Event Table");
		// As the tag filter wizard's event entries leave it: events accepted, an events tree.
		file.SetPropertyValue(pc.ParentElement, "criteria.accept-events", "1");
		file.SetPropertyValue(pc.ParentElement, "criteria-tree-events", "");
		var handler = new TagSetDialogHandler(pc, "pe-item-tag-set-table", true);
		TableCanSave = handler.CanSave();

		var page = Add(file.GetValueElement("user-items.user-items")!, "item-page");
		file.SetPropertyValue(page, "item.filename", "places");
		file.SetPropertyValue(page, "item.pageset", "pageset-userpage");
		var map = Add(page, "item-map");
		file.SetPropertyValue(map, "item-map-items", "");
		var events = Add(file.GetValueElement(map, "item-map-items")!, "item-map-events");
		file.SetPropertyValue(events, "item-map-events.icon-file", "mapicon-dark-red.png");

		// The map link services, as the editor's key list leaves them.
		file.SetPropertyValue("places.map-link-services", "");
		file.GetValueElement("places.map-link-services")!.AppendChild(new ItemElement(file.DocumentElement.OwnerDocument!, "osm"));

		file.Save();
		Assert.Equal(0, MakeSiteAndExit(folder, path));
		Site = folder;

		// An old settings file opened by the program is converted into births.gsfile and made.
		string sdfPath = Path.Combine(folder, "births.sdf");
		File.WriteAllText(sdfPath, "<sdf><s><n>Database</n><p><n>Database</n><v>sample.ged</v></p></s><s><n>User Items</n><p><n>Items</n>" +
			"<ui-item t=\"SubPage\"><title>Births</title><enabled>1</enabled><url>births.htm</url><ui-item t=\"LoP\"><title>Born</title><enabled>1</enabled>" +
			"<ps>0</ps><subitems><lop-item t=\"person-field\"><title>Birth</title><field>Birth Date</field></lop-item></subitems></ui-item></ui-item></p></s></sdf>");
		Assert.Equal(0, MakeSiteAndExit(folder, sdfPath));
	}

	public string Site { get; }

	public bool TableCanSave { get; }

	public string Page(string name) => File.ReadAllText(Path.Combine(Site, name));
}

public class NewItemsTests : IClassFixture<NewItemsSite>
{
	private readonly NewItemsSite _site;

	public NewItemsTests(NewItemsSite site) => _site = site;

	[Fact]
	public void AChartMadeByAWizardIsBuilt()
	{
		Assert.Contains("Smith Pedigree", _site.Page(Path.Combine("sample-o", "up", "chart-001.htm")));
	}

	[Fact]
	public void AListMadeByATemplateWizardKeepsTheTitleAsTyped()
	{
		Assert.Contains("<title>Deaths &amp; Burials</title>", _site.Page(Path.Combine("sample-o", "up", "lop-early-death.htm")));
	}

	[Fact]
	public void ATableWithSeededColumnsCanBeSavedAndIsBuilt()
	{
		Assert.True(_site.TableCanSave);
		// A cell per seeded column: label, date and the tag's sentence; events only, no names.
		string page = _site.Page(Path.Combine("sample-o", "g1", "p1.htm"));
		Assert.Contains("<tr><td class=\"gs-pe-label\">Birth</td><td class=\"gs-pe-date\">12 Mar 1850</td><td class=\"gs-pe-sentence\">", page);
		Assert.DoesNotContain("<tr><td class=\"gs-pe-label\">Name</td>", page);
	}

	[Fact]
	public void AListColumnConvertedFromAnSdfFileIsBuilt()
	{
		Assert.Contains("12 Mar 1850", _site.Page(Path.Combine("births-o", "up", "births.htm")));
	}

	[Fact]
	public void APlaceWithCoordinatesLinksToTheChosenMapLinkService()
	{
		Assert.Contains("Springfield, Sangamon, Illinois, USA<a class=\"gs-pl gs-pl-osm\" href=\"https://www.openstreetmap.org/?mlat=39.8017&mlon=-89.6436#map=14/39.8017/-89.6436\"",
			_site.Page(Path.Combine("sample-o", "g1", "p1.htm")));
	}

	[Fact]
	public void AMapEventsItemAddedInTheEditorPutsItsMarkersOnThePage()
	{
		Assert.Contains("Springfield", _site.Page(Path.Combine("sample-o", "up", "places.htm")));
	}
}
