using CalnoVia.Properties;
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
		var kinds = definitions.GetProperty("user-items.user-items").Attributes["items"]!.Split(' ');

		foreach (var kind in kinds)
		{
			var group = definitions.GetGroup(kind);
			Assert.True(group.IsItem, kind);
			Assert.True(Has(group, "item.enabled") && Has(group, "item.title"), kind);
		}

		var page = definitions.GetGroup("item-page");
		Assert.True(Has(page, "item.filename") && Has(page, "item.pageset") && Has(page, "item.menu"));
		Assert.True(Has(definitions.GetGroup("item-link"), "item.url"));
		// A shared key keeps its one definition wherever it is listed.
		Assert.Same(definitions.GetProperty("item.title"), page.Members.First(m => m.Key == "item.title"));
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
}
