using System.Xml;
using CalnoVia.Properties;
using CalnoVia.PropertyControls;
using CalnoVia.Utility;
using CalnoVia.Xml;
using Xunit;

namespace GedSite.Tests;

public class DefinitionsTests
{
	private static PropertyDefinitions Load()
		=> new(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime", "Properties", "definitions.xml"));

	[Fact]
	public void AnItemOfEveryKindAddedWithItsDefaultsIsBuiltIntoTheSite()
	{
		string folder = SampleSite.CopySample("defs-kinds"), path = Path.Combine(folder, "sample.gsfile");
		var pc = new PropertiesContext(new PropertyFile(path), Load(), new GedSitePaths { BasePath = path },
			new FolderSet(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Runtime")));
		var file = pc.File;

		// What the user types beside the defaults ("{0}" is the kind): names, texts and files, the
		// person a kind is about, a chart's generations (its reader takes no default).
		var given = new Dictionary<string, string>
		{
			["item.title"] = "Title of {0}", ["item.filename"] = "{0}", ["item.text"] = "Text of {0}", ["item.text-only"] = "Text of {0}",
			["item.url"] = "{0}.url", ["item.url-fixed"] = "{0}.htm", ["item.image"] = "ui/sample-photo.png", ["item.user-folder"] = "ex",
			["item-include.filepath"] = Path.Combine(folder, "include.txt"), ["chart.subject"] = "1", ["chart.subject1"] = "3",
			["chart.subject2"] = "4", ["chart.common-ancestor"] = "1", ["item.id"] = "1", ["item.progenitor"] = "1", ["item.subject"] = "3", ["chart.max-generations"] = "3",
		};
		File.WriteAllText(given["item-include.filepath"], "Text of item-include");
		XmlElement Add(XmlElement parent, string kind)
		{
			var item = (XmlElement)parent.AppendChild(file.DocumentElement.OwnerDocument!.CreateElement("p"));
			item.SetAttribute("k", kind);
			item.SetAttribute("v", string.Empty);
			file.EnableItems(item);
			var group = pc.Definitions.GetGroup(kind);
			foreach (var member in group.Members.Where(m => given.ContainsKey(m.Key)))
				file.SetPropertyValue(item, member.Key, string.Format(given[member.Key], kind));
			// The editor makes the kind's dialog handler for a new item; some seed its sub-items.
			var itemPc = pc.ShallowCopy();
			itemPc.ParentElement = item;
			HandlerFactory.Create<IGroupDialogHandler>(group.DialogHandlerClassName, itemPc, kind, true);
			return item;
		}

		ApplicationInformation.RtPath = new RuntimeConfigurationPath("Runtime");
		var page = Add(file.GetValueElement("user-items.user-items")!, "item-page");
		foreach (string kind in pc.Definitions.GetGroup("item-page").Attributes["items"]!.Split(' ').Where(k => k != "item-page"))
			Add(page, kind);
		var entries = file.GetValueElement("person-entry.pe-items")!;
		entries.InnerXml = string.Empty;
		foreach (string kind in pc.Definitions.GetProperty("person-entry.pe-items").Attributes["items"]!.Split(' '))
			Add(entries, kind);
		// Sub-items the user adds: the person Box Relations charts with the common ancestor, a list's column.
		XmlElement Tree(string kind, string key)
		{
			var item = page.SelectSingleElement($"p[@k='{kind}']")!;
			file.SetPropertyValue(item, key, string.Empty);
			return file.GetValueElement(item, key)!;
		}
		file.SetPropertyValue(Add(Tree("item-box-relations", "item-people"), "item-person"), "item.id", "3");
		file.SetPropertyValue(Add(Tree("item-lop", "lop-items"), "lop-pi"), "lop-pi.field", "name");
		// The image dialog copies the picked image into the input folder.
		Directory.CreateDirectory(Path.Combine(folder, "sample-i", "ui"));
		File.Copy(Path.Combine(folder, "sample-photo.png"), Path.Combine(folder, "sample-i", given["item.image"]));
		// One person a page, so relatives sit on other pages and the family explorer has them to show.
		file.SetPropertyValue("page-sizes.people-per-page", "3");
		file.Save();
		Assert.Equal(0, SampleSite.MakeSiteAndExit(folder, "sample.gsfile"));

		// Each kind writes its title or text, or the element named here; a data item, a list type and
		// a name icons table with no icons write nothing of their own.
		var markers = new Dictionary<string, string>
		{
			["item-anchor"] = "<a id=\"gsa-\">", ["item-box-descendant"] = "gs-c-grid-desc", ["item-box-pedigree"] = "gs-c-grid-ped",
			["item-box-relations"] = "gs-c-grid-rel", ["item-box-relationship"] = "gs-c-grid-rel", ["item-id-lookup"] = "idlookup-set",
			["item-image"] = "gs-img gs-img-center\"", ["item-image-gallery"] = "gs-gallery", ["item-image-person"] = "gs-img-exh-person",
			["item-indented-descendant"] = "gs-c-list-desc", ["item-indented-pedigree"] = "gs-c-list-ped", ["item-lop"] = "gs-lop",
			["item-map"] = "gs-map-oc", ["item-person-events"] = "birth on 12 Mar 1850", ["item-search"] = "search-set",
			["item-slideshow"] = "gs-slideshow-container", ["item-calendar"] = "gs-cal",
		};
		string html = File.ReadAllText(Path.Combine(folder, "sample-o", "up", "item-page.htm"));
		foreach (string kind in page.ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("k")).Where(k => k.StartsWith("item-")).Except(["item-data", "item-list-type", "item-name-icons-table"]))
		{
			string marker = markers.TryGetValue(kind, out string? m) ? m : "of " + kind + "<";
			Assert.True(html.Split([marker], StringSplitOptions.None).Length > markers.Values.Count(v => v == marker), kind);
		}

		// The numbers the search, the pedigree and the box charts take from their defaults.
		Assert.Contains("maxPages:10,itemsPerPage:20,", html);
		Assert.Contains(".gs-c-box{height:60px; width:160px;}", html);
		Assert.Contains("boxHeight:40,boxWidth:160,", File.ReadAllText(Path.Combine(folder, "sample-o", "up", "item-dyn-ped.htm")));

		// The entries on the person page. The first tag set takes every tag, so the later ones have
		// none to show; an attribute, ethnicity, links and references have no data here, a new
		// container and a citation list nothing of their own.
		string people = File.ReadAllText(Path.Combine(folder, "sample-o", "g1", "p1.htm"));
		foreach (string marker in new[] { "gs-aline-name", "gs-dline-name", "gs-pe-clear-both", "gs-pe-ip-button-icon-and-text", "gs-fex", "Children of</span>",
			"Last edited", "gs-pe-personparent", "gs-exhibits-person", "gs-pe-relationships", "gs-person-name", "gs-pe-summary",
			"gs-pe-pan-bpt\"><a href=\"#i1\">John Smith</a> birth on 12 Mar 1850", "Text of pe-item-text" })
			Assert.Contains(marker, people);
	}
}
