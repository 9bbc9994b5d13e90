using System.Reflection;
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// The shared part of converting the user items of a site definition file (SDF) into GedSite
	/// items: the item converters call back here for texts, chart settings, page wrappers and the
	/// sub-items of an item.
	/// </summary>
	internal sealed class SdfConverter
	{
		public static readonly ILogger Log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

		private const string kMenuEnums = "Top:top:Top, Bottom:top-bottom:MenuBar:menubar:MenuBar, Bottom:menubar-bottom:SideBar:sidemenu:SideBar, Bottom:sidemenu-bottom:Bottom:bottom:SubMenu:none:None:none";

		private readonly ItemFactory _itemFactory = new ItemFactory();

		public SdfConverter(PropertyMaps propertyMaps)
		{
			PropertyMaps = propertyMaps;
		}

		public PropertyMaps PropertyMaps { get; }

		/// <summary>The input folder of the converted site, where its pictures are.</summary>
		public string SsInputFolderPath { get; set; } = string.Empty;

		/// <summary>
		/// Converts the items into children of gsParent; an item with no converter is logged and
		/// left out.
		/// </summary>
		public void ConvertItems(PropertiesContext pc, XmlElement gsParent, XmlNodeList ssItems)
		{
			foreach (XmlNode node in ssItems)
			{
				if (node is not XmlElement ssItem)
				{
					continue;
				}
				if (!_itemFactory.TryGetConverter(ssItem, out IUserItemConverter converter, this) || converter == null)
				{
					Log.Warn("No conversion for item '" + ssItem.GetAttribute("t") + "' (" + ssItem.Name + ")");
					continue;
				}
				XmlElement gsItem = converter.Convert(pc, gsParent, ssItem);
				if (gsItem != null && gsItem.Name != "ignore")
				{
					gsParent.AppendChild(gsItem);
				}
			}
		}

		/// <summary>
		/// Text of the other program with its line breaks as HTML breaks, the way GedSite texts
		/// hold them.
		/// </summary>
		public string ConvertText(string ssText)
		{
			if (string.IsNullOrEmpty(ssText))
			{
				return string.Empty;
			}
			return ssText.Replace("\r\n", "\n").Replace("\n", "<br/>");
		}

		/// <summary>
		/// An item that had a page of its own (it names a file in "url") is put on a new user page
		/// of the given page set, which is returned in its place; any other item is returned as
		/// it is.
		/// </summary>
		public XmlElement AddPageForItem(XmlElement ssElement, XmlElement gsParent, XmlElement gsElement, string pageSet,
			string title, string enabled, string subjectId)
		{
			string fileName = GetFilename(ssElement, "url");
			if (fileName.Length == 0)
			{
				return gsElement;
			}

			XmlDocument doc = gsElement.OwnerDocument!;
			XmlElement page = new PropertyElement(doc, "item-page",
				new PropertyElement(doc, "item.title", FixTitle(title, subjectId)),
				new PropertyElement(doc, "item.enabled", enabled),
				new PropertyElement(doc, "item.filename", fileName),
				new PropertyElement(doc, "item.pageset", pageSet)).Element;
			AddPageProperties(page, ssElement, enabled, false, subjectId);
			page.AppendChild(gsElement);
			return page;
		}

		/// <summary>
		/// The page settings of an item's page: its menu place and, for a page about a person, the
		/// subject.
		/// </summary>
		public void AddPageProperties(XmlElement gsElement, XmlElement ssElement, string enabled, bool isSubjectPage, string subjectId)
		{
			XmlDocument doc = gsElement.OwnerDocument!;
			string menu = ssElement.GetChildValue("menu", "");
			if (menu.Length > 0 && gsElement.SelectSingleNode("p[@k='item.menu']") == null)
			{
				gsElement.AppendChild(new PropertyElement(doc, "item.menu", PropertyMaps.TransformEnum(menu, kMenuEnums, "") ?? string.Empty).Element);
			}
			if (isSubjectPage && subjectId.Length > 0)
			{
				gsElement.AppendChild(new PropertyElement(doc, "item.subject", subjectId).Element);
			}
		}

		/// <summary>The file name of the child value, without its extension, made web safe; "" when none.</summary>
		public static string GetFilename(XmlElement ssElement, string childName)
		{
			string value = ssElement.GetChildValue(childName, "").Trim();
			if (value.Length == 0)
			{
				return string.Empty;
			}
			return WebSafeFileName.SafeName(Path.GetFileNameWithoutExtension(FolderSet.NormalizeSeparators(value)));
		}

		/// <summary>The number of generations of a chart; "All" and an empty value mean no limit (0).</summary>
		public static string GetChartGenerations(XmlElement ssElement)
		{
			string generations = ssElement.GetChildValue(PropertyMaps.kPropertyGenerations, "").Trim();
			return int.TryParse(generations, out int count) ? count.ToString() : "0";
		}

		/// <summary>A chart with no title of its own is titled with its subject's name ([S]).</summary>
		public static string FixTitle(string title, string subjectId)
		{
			if (string.IsNullOrWhiteSpace(title) && !string.IsNullOrEmpty(subjectId))
			{
				return "[S]";
			}
			return title ?? string.Empty;
		}

		/// <summary>The box sizes and connector settings of a box chart.</summary>
		public static void AddChartBoxProperties(XmlElement ssElement, XmlElement gsElement)
		{
			AddGeometry(ssElement, gsElement, "item-box-geometry");
		}

		/// <summary>The box sizes and connector settings of a relationship chart.</summary>
		public static void AddChartBoxRelProperties(XmlElement ssElement, XmlElement gsElement)
		{
			AddGeometry(ssElement, gsElement, "item-box-rel-geometry");
		}

		private static void AddGeometry(XmlElement ssElement, XmlElement gsElement, string group)
		{
			XmlDocument doc = gsElement.OwnerDocument!;
			var map = new[]
			{
				(PropertyMaps.kPropertyBoxWidth, "width"),
				(PropertyMaps.kPropertyBoxHeight, "height"),
				(PropertyMaps.kPropertyConnectorWidth, "connector-width"),
				(PropertyMaps.kPropertyConnectorOffset, "connector-offset"),
				(PropertyMaps.kPropertyRowLeading, "row-leading"),
			};
			foreach (var (ssName, gsName) in map)
			{
				string value = ssElement.GetChildValue(ssName, "");
				if (value.Length > 0)
				{
					gsElement.AppendChild(new PropertyElement(doc, group + "." + gsName, value).Element);
				}
			}
		}
	}
}
