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
		var runtime = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime");
		var file = new PropertyFile();
		var pc = new PropertiesContext(file, new PropertyDefinitions(Path.Combine(runtime, "Properties", "definitions.xml")), new GedSitePaths(), new FolderSet(runtime));
		pc.LoadNames("en-us");
		using var window = new Form();
		var editor = new PropertiesControl { Dock = DockStyle.Fill };
		window.Controls.Add(editor);
		window.Show();
		editor.Initialize(pc);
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
		var runtime = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime");
		var file = new PropertyFile();
		file.SetPropertyValue("theme.theme", "Simple Blue");
		file.SetPropertyValue("theme-backcolor.page-background-color", "#123456");
		// As an older Save left a cleared colour.
		file.SetPropertyValue("theme-backcolor.header-background-color", "");
		var pc = new PropertiesContext(file, new PropertyDefinitions(Path.Combine(runtime, "Properties", "definitions.xml")), new GedSitePaths(), new FolderSet(runtime));
		using var window = new Form();
		var editor = new PropertiesControl { Dock = DockStyle.Fill };
		window.Controls.Add(editor);
		window.Show();
		editor.Initialize(pc);
		editor.Group = "theme-backcolor";
		editor.SetPropertyValue("theme-backcolor.page-background-color", "");
		Assert.Null(file.GetValueElement("theme-backcolor.page-background-color"));
		new GedSiteTheme(pc).Load(false);
		Assert.Equal("#eef1f5", file.GetValueString("theme-backcolor.page-background-color"));
		Assert.Equal("#1f4e79", file.GetValueString("theme-backcolor.header-background-color"));
	}

	/// <summary>
	/// Answers the next item window: sets its title, when given, and presses OK or Cancel.
	/// </summary>
	private static void Answer(string? title, bool ok = true)
	{
		var timer = new System.Windows.Forms.Timer { Interval = 50 };
		timer.Tick += (_, _) =>
		{
			var form = Application.OpenForms.OfType<FormPropertyEditor>().FirstOrDefault();
			if (form is null)
			{
				return;
			}

			timer.Dispose();
			if (title is not null)
			{
				All(form).OfType<PropertiesControl>().Single().SetPropertyValue("item.title", title);
			}

			All(form).OfType<Button>().Single(b => b.Text == (ok ? "OK" : "Cancel")).PerformClick();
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

	private static IEnumerable<Control> All(Control parent)
		=> parent.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));
}
