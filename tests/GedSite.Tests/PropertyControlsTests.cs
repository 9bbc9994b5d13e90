using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using Xunit;

namespace GedSite.Tests;

// Windows are made on one thread at a time, and the logs folder is set by one test at a time.
[Collection("Windows and logs")]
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

	[Fact]
	public void ItemsAddedCancelledEditedAndDeletedInTheItemTreeLeaveTheFileAsAnswered()
	{
		EnsureDisplay();
		var file = new PropertyFile();
		var pc = NewContext(file, new GedSitePaths());
		using var window = new Form();
		var editor = ShowEditor(window, pc);
		editor.Group = "user-items";
		var tree = (PropertyControlTree)editor.GetControlByKey("user-items.user-items")!;
		var view = All(tree).OfType<TreeView>().Single();
		Button TreeButton(string nameKey) => All(tree).OfType<Button>().Single(b => b.Text == pc.GetName(nameKey));
		string Items(XmlNode parent) => string.Join(" ", parent.ChildNodes.OfType<XmlElement>().Where(e => e.GetAttribute("k").StartsWith("item-"))
			.Select(e => e.GetAttribute("k") + ":" + file.GetValueString(e, "item.title", false) + "[" + Items(e) + "]"));
		string Saved() => Items(file.GetValueElement("user-items.user-items") ?? file.DocumentElement);

		Answer(null, false);
		tree.AddItem("item-page");
		Assert.Equal("", Saved());
		Answer("Home");
		tree.AddItem("item-page");
		Answer("Intro");
		tree.AddItem("item-text");
		Assert.Equal("item-page:Home[item-text:Intro[]]", Saved());
		// An item inside the page is selected: the new item goes into the page too.
		Answer("Top");
		tree.AddItem("item-heading");
		Assert.Equal("item-page:Home[item-text:Intro[] item-heading:Top[]]", Saved());

		view.SelectedNode = view.Nodes[0];
		Answer("Changed", false);
		TreeButton("ui.items-edit").PerformClick();
		Assert.Equal("item-page:Home[item-text:Intro[] item-heading:Top[]]", Saved());
		Answer("Welcome");
		TreeButton("ui.items-edit").PerformClick();
		Assert.Equal("item-page:Welcome[item-text:Intro[] item-heading:Top[]]", Saved());
		view.SelectedNode = view.Nodes[0].Nodes[0];
		TreeButton("ui.items-delete").PerformClick();
		Assert.Equal("item-page:Welcome[item-heading:Top[]]", Saved());
	}

	[Fact]
	public void AThemeColourClearedInTheEditorTakesTheThemesValue()
	{
		EnsureDisplay();
		var file = new PropertyFile();
		file.SetPropertyValue("theme.theme", "Simple Blue");
		file.SetPropertyValue("theme-backcolor.page-background-color", "#123456");
		// As an older Save left a cleared colour.
		file.SetPropertyValue("theme-backcolor.header-background-color", "");
		var pc = NewContext(file, new GedSitePaths());
		using var window = new Form();
		var editor = ShowEditor(window, pc);
		editor.Group = "theme-backcolor";
		editor.SetPropertyValue("theme-backcolor.page-background-color", "");
		Assert.Null(file.GetValueElement("theme-backcolor.page-background-color"));
		new GedSiteTheme(pc).Load(false);
		Assert.Equal("#eef1f5", file.GetValueString("theme-backcolor.page-background-color"));
		Assert.Equal("#1f4e79", file.GetValueString("theme-backcolor.header-background-color"));
	}

	/// <summary>
	/// A page with a Box Pedigree given only its subject, a List of People with a Given Name
	/// column and a People filter (Descendant of John Smith), and an Exhibit Gallery with the exhibits of people ticked and two of its sizes
	/// changed, added in the editor as a user adds them, then saved and built by the program.
	/// </summary>
	[Fact]
	public void ItemsAddedInTheEditorWithTheDefaultsTheirWindowsShowAreBuilt()
	{
		EnsureDisplay();
		string folder = SampleSite.CopySample("editor-defaults"), path = Path.Combine(folder, "sample.gsfile");
		var file = new PropertyFile(path);
		var pc = NewContext(file, new GedSitePaths { BasePath = path });
		using var window = new Form();
		var editor = ShowEditor(window, pc);
		editor.Group = "user-items";
		var tree = (PropertyControlTree)editor.GetControlByKey("user-items.user-items")!;

		Answer([("item.title", "Tree"), ("item.filename", "tree")]);
		tree.AddItem("item-page");
		Answer([("chart.subject", "3")]);
		tree.AddItem("item-box-pedigree");
		Answer([("item.title", "Names")], then: lop =>
		{
			Answer([("lop-pi.field", "given-name")]);
			((PropertyControlTree)lop.GetControlByKey("lop-items")!).AddItem("lop-pi");
			Answer([("criteria.subject", "1")]);
			((PropertyControlTree)lop.GetControlByKey("criteria-tree")!).AddItem("criteria-descendant-of");
		});
		tree.AddItem("item-lop");
		// The window's groups are chosen in its tree, as a user does, and set in their editors.
		Answer([("item.title", "Photos"), ("item.filename", "photos")], then: gallery =>
		{
			var groups = All(gallery).OfType<TreeView>().Single().Nodes[0].Nodes;
			Assert.Equal(new[] { "Gallery Header", "Exhibit Filters" }, groups.Cast<TreeNode>().Select(n => n.Text));
			groups[0].TreeView.SelectedNode = groups[0];
			gallery.SetPropertyValue("item-gallery-header.box-width", "120");
			gallery.SetPropertyValue("item-gallery-header.thumb-width", "24");
			groups[1].TreeView.SelectedNode = groups[1];
			gallery.SetPropertyValue("item-gallery-exhibits.parent-person", "1");
		});
		tree.AddItem("item-exhibit-gallery");
		file.Save();
		Assert.Equal(0, SampleSite.MakeSiteAndExit(folder, "sample.gsfile"));

		// The pedigree shows the subject's parents; the list a given name alone in its cell, for
		// John Smith's children and not for him, his wife or anyone else.
		string page = File.ReadAllText(Path.Combine(folder, "sample-o", "up", "tree.htm"));
		Assert.Contains("Mary Jones</a>", page);
		Assert.Contains(">William Henry<", page);
		Assert.Contains(">Anna<", page);
		Assert.DoesNotContain(">John<", page);
		Assert.DoesNotContain(">Mary<", page);
		Assert.DoesNotContain(">Clara<", page);
		// The gallery shows the people's exhibits in boxes and thumbnails of its window's sizes.
		page = File.ReadAllText(Path.Combine(folder, "sample-o", "up", "photos.htm"));
		Assert.Contains(".gs-img-gallery{width:120px;height:200px}", page);
		Assert.Contains("width=\"24\" height=\"16\"", page);
		Assert.Contains(">John Smith at his forge</a>", page);
	}

	[Fact]
	public void ASelectedTagsListSetInTheEditorIsWrittenAsItemsAndTheTagSetShowsOnlyThoseTags()
	{
		EnsureDisplay();
		string folder = SampleSite.CopySample("key-list");
		var file = new PropertyFile(Path.Combine(folder, "sample.gsfile"));
		var pc = NewContext(file, new GedSitePaths());
		pc.AddDataList("tag-types", [new PropertySourceListItem("db.tag-type-birth", "Birth")]);
		var tagSet = (XmlElement)file.DocumentElement.SelectSingleNode("//p[@k='pe-item-tag-set-body']")!;
		pc.ParentElement = tagSet;
		pc.DefinitionsGroupKey = "pe-item-tag-set-tag-filter";
		using var window = new Form();
		var editor = ShowEditor(window, pc);
		editor.SetPropertyValue("item.tag-filter-type", "selected");
		var list = (PropertyControlKeyList)editor.GetControlByKey("item.tag-filter-tag-list")!;
		var names = All(list).OfType<ComboBox>().Single();
		var add = All(list).OfType<Button>().Single(b => b.Text == "Add");

		// Birth is chosen from the data's tag types; Death, which the list lacks, is typed.
		names.SelectedIndex = 0;
		add.PerformClick();
		names.Text = "Death";
		add.PerformClick();
		Assert.Equal(new[] { "db.tag-type-birth", "db.tag-type-death" },
			file.GetValueElement(tagSet, "item.tag-filter-tag-list")!.SelectNodes("item/@k")!.Cast<XmlNode>().Select(a => a.Value));
		file.Save();

		Assert.Equal(0, SampleSite.MakeSiteAndExit(folder, "sample.gsfile"));
		string page = File.ReadAllText(Path.Combine(folder, "sample-o", "g1", "p1.htm"));
		Assert.Contains("birth on 12 Mar 1850", page);
		Assert.Contains("death on 3 Nov 1920", page);
		Assert.DoesNotContain("occupation from 1872", page);
		Assert.DoesNotContain("Oak Ridge Cemetery", page);
	}

	/// <summary>
	/// Answers the next item window: sets its title, when given, and presses OK or Cancel.
	/// </summary>
	/// <summary>
	/// A context over the file with the program's definitions and its en-us names.
	/// </summary>
	internal static PropertiesContext NewContext(PropertyFile file, GedSitePaths paths)
	{
		var runtime = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime");
		var pc = new PropertiesContext(file, new PropertyDefinitions(Path.Combine(runtime, "Properties", "definitions.xml")), paths, new FolderSet(runtime));
		pc.LoadNames("en-us");
		return pc;
	}

	/// <summary>
	/// The settings editor over the context, in the shown window.
	/// </summary>
	internal static PropertiesControl ShowEditor(Form window, PropertiesContext pc)
	{
		var editor = new PropertiesControl { Dock = DockStyle.Fill };
		window.Controls.Add(editor);
		window.Show();
		editor.Initialize(pc);
		return editor;
	}

	private static void Answer(string? title, bool ok = true) => Answer(title is null ? [] : [("item.title", title)], ok);

	/// <summary>
	/// Answers the next item window that shows the first of the settings: sets them, runs the
	/// action (which may add sub-items) and presses OK or Cancel.
	/// </summary>
	private static void Answer((string Key, string Value)[] values, bool ok = true, Action<PropertiesControl>? then = null)
	{
		var timer = new System.Windows.Forms.Timer { Interval = 50 };
		timer.Tick += (_, _) =>
		{
			var control = Application.OpenForms.OfType<FormPropertyEditor>().Select(f => All(f).OfType<PropertiesControl>().Single())
				.LastOrDefault(c => values.Length == 0 || c.GetControlByKey(values[0].Key) is not null);
			if (control is null)
			{
				return;
			}

			timer.Dispose();
			foreach (var (key, value) in values)
			{
				control.SetPropertyValue(key, value);
			}

			then?.Invoke(control);
			All(control.FindForm()).OfType<Button>().Single(b => b.Text == (ok ? "OK" : "Cancel")).PerformClick();
		};
		timer.Start();
	}

	// Kept so that its input stays open, and the server running, while the tests run.
	private static Process? _xvfb;

	/// <summary>
	/// A private X server for the windows when there is no display; it is stopped when this process ends and closes its input.
	/// </summary>
	internal static void EnsureDisplay()
	{
		if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
			return;
		_xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp & read _; kill $!; wait\"")
			{ UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true })!;
		Environment.SetEnvironmentVariable("DISPLAY", ":" + _xvfb.StandardOutput.ReadLine());
	}

	internal static IEnumerable<Control> All(Control parent)
		=> parent.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));
}
