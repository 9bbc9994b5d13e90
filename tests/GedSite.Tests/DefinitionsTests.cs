using System.Diagnostics;
using CalnoVia.Properties;
using CalnoVia.Utility;
using GedSite.Wizards;
using Xunit;

namespace GedSite.Tests;

public class DefinitionsTests
{
	private static PropertyDefinitions Load()
		=> new(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime", "Properties", "definitions.xml"));

	private static bool Has(PropertyDefinitionGroup group, string key)
		=> group.Members.Any(m => m.Key == key);

	[Fact]
	public void EveryUserItemKindShowsItsCommonSettingsInTheItemEditor()
	{
		var definitions = Load();
		var kinds = definitions.GetProperty("user-items.user-items").Attributes["items"]!.Split(' ')
			.Concat(definitions.GetProperty("person-entry.pe-items").Attributes["items"]!.Split(' '));

		foreach (var kind in kinds)
		{
			var group = definitions.GetGroup(kind);
			Assert.True(group.IsItem, kind);
			Assert.True(Has(group, "item.enabled") && Has(group, "item.title"), kind);
		}

		var page = definitions.GetGroup("item-page");
		Assert.True(Has(page, "item.filename") && Has(page, "item.pageset") && Has(page, "item.menu"));
		Assert.True(Has(definitions.GetGroup("item-link"), "item.url"));
		// A shared key keeps its one definition wherever it is listed, even above it.
		Assert.Equal("boolean", definitions.GetProperty("item.enabled").Class);
		Assert.Same(definitions.GetProperty("item.title"), page.Members.First(m => m.Key == "item.title"));
		// The box chart dialog handler presets the legends of a new chart as lists holding "none".
		foreach (var legend in new[] { "chart.person-legend", "chart.accent-legend" })
			Assert.Contains(((PropertyDefinitionEnum)definitions.GetProperty(legend)).Values, v => v.Key == "none");
	}

	[Fact]
	public void EachWizardFormAsksForTheSettingsItsWizardReads()
	{
		var definitions = Load();
		var wizards = new Dictionary<string, string[]>
		{
			["wizard-add-descendant"] = ["item.title", "chart.subject", "wizard-chart-type.type", "wizard-chart-descendant-options.include-images", "chart.max-generations", "chart.include-spouses", "chart.include-childless-spouses", "item.add-references", "item.add-spouse-references"],
			["wizard-add-pedigree"] = ["item.title", "chart.subject", "wizard-chart-type.type", "wizard-chart-pedigree-options.include-images", "chart.max-generations", "item.add-references"],
			["wizard-add-dyn-ped"] = ["item.title", "item.id", "item.dyn-ped-generations"],
			["wizard-add-lop-ancestors"] = ["item.title", "chart.subject", "item.add-references", "criteria.max-generations", "criteria.include-subject", "criteria.include-spouses", "criteria.include-siblings", "criteria.include-sibling-spouses"],
			["wizard-add-lop-descendants"] = ["item.title", "chart.subject", "item.add-references", "criteria.max-generations", "criteria.include-subject", "criteria.include-spouses"],
			["wizard-add-lop-early-death"] = ["item.title", "criteria.count-years"],
			["wizard-add-lop-early-marriage"] = ["item.title", "criteria.count-years"],
			["wizard-add-lop-late-death"] = ["item.title", "criteria.count-years"],
			["wizard-add-menubar-link"] = ["item.title", "item.url"],
		};

		var menu = definitions.GetGroup("menu-wizards");
		Assert.Equal(wizards.Keys.OrderBy(k => k), menu.Members.Select(m => m.Key).OrderBy(k => k));
		foreach (var wizard in wizards)
		{
			var group = definitions.GetGroup(wizard.Key);
			Assert.Equal(wizard.Value.OrderBy(k => k), group.Members.OfType<PropertyDefinition>().Where(m => m is not PropertyDefinitionButton).Select(m => m.Key).OrderBy(k => k));
		}

		// The chart wizards make "item-" + type + "-descendant"/"-pedigree", so the type is one of the chart kinds.
		var type = (PropertyDefinitionEnum)definitions.GetProperty("wizard-chart-type.type");
		Assert.Equal("box", type.DefaultValue);
		Assert.All(type.Values, v => Assert.True(definitions.IsDefinitionGroupItem("item-" + v.Key + "-descendant")));
		// The list-of-people wizard titles its lifespan column from the field's name.
		Assert.Equal("Lifespan", ((PropertyDefinitionEnum)definitions.GetProperty("lop-pi.field")).GetEnumNameByKey("lifespan"));
	}

	[Fact]
	public void AListMadeByAWizardIsShownOnItsPageInTheMadeSite()
	{
		string repo = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(repo, "samples", "sample.ged")))
			repo = Path.GetDirectoryName(repo)!;
		string folder = Path.Combine(Path.GetTempPath(), "gedsite-defs-tests");
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
		Directory.CreateDirectory(folder);
		foreach (string sample in Directory.GetFiles(Path.Combine(repo, "samples")))
			File.Copy(sample, Path.Combine(folder, Path.GetFileName(sample)));
		string path = Path.Combine(folder, "sample.gsfile");

		// The wizard's answers, as its form leaves them, applied to the file and saved.
		var runtime = new FolderSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime"));
		var file = new PropertyFile(path);
		var pc = new PropertiesContext(file, Load(), new GedSitePaths { BasePath = path }, runtime);
		var data = file.DocumentElement.OwnerDocument!.CreateElement("p");
		data.SetAttribute("k", "wizard-add-lop-early-death");
		file.SetPropertyValue(data, "item.title", "Early Deaths");
		file.SetPropertyValue(data, "criteria.count-years", "100");
		new WizardFactory().GetWizard(pc, data).Apply(pc, data);
		file.Save();

		string exe = Path.Combine(repo, "001_GedSite", "bin", "Debug", "net48", "GedSite.exe");
		var start = new ProcessStartInfo("xvfb-run", $"-a mono \"{exe}\" -mx \"{path}\"") { UseShellExecute = false };
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(folder, "data");
		using (Process process = Process.Start(start)!)
		{
			Assert.True(process.WaitForExit(180000), "the program did not exit");
			Assert.Equal(0, process.ExitCode);
		}

		// The list has no page section of its own, so it goes to the page's content.
		string page = File.ReadAllText(Path.Combine(folder, "sample-o", "up", "lop-early-death.htm"));
		Assert.Contains("<h1 class=\"gs-page-title\">Early Deaths</h1>", page);
		Assert.Contains("John Smith", page.Substring(page.IndexOf("id=\"gs-content\"")));
	}
}
