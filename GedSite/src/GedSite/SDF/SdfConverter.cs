using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using CalnoVia.Logger;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// Converts a settings document of the older SDF format into the new settings file held by a
	/// properties context: the simple properties, the page sets, the user items, the person entry
	/// items and the user styles. Images the items name are copied into the new input folder. Every
	/// step is written to its own log file in the logs folder.
	/// </summary>
	/// <remarks>
	/// The old document holds <c>s</c> sections, each with its name in <c>n</c> and its properties as
	/// <c>p</c> elements with a name in <c>n</c> and a value in <c>v</c>. The user items are the
	/// <c>ui-item</c> elements of the "User Items" section and the person entry items the
	/// <c>pe-item</c> elements of the "Person Pages" section; the item type is in their <c>t</c>
	/// attribute and the subtype in <c>st</c>, their values in child elements. The items on a page
	/// (SubPage) are its child <c>ui-item</c> elements.
	/// </remarks>
	internal sealed class SdfConverter
	{
		/// <summary>
		/// The name of the conversion log in the logs folder.
		/// </summary>
		public const string kLogFilename = "gs-sdf-convert.log";

		private const string kSectionUserItems = "User Items";
		private const string kSectionPersonPages = "Person Pages";
		private const string kQueryUserItems = "s[n=\"" + kSectionUserItems + "\"]//ui-item[not(ancestor::ui-item)]";
		private const string kQueryPersonEntryItems = "s[n=\"" + kSectionPersonPages + "\"]//pe-item";
		private const string kQueryPageItems = "ui-item";
		private const string kUserItemsKey = "user-items.user-items";
		private const string kPersonEntryItemsKey = "person-entry.pe-items";
		private const string kMainPageSet = "pageset-mainpage";
		private const string kTableEnd = "</table>";

		/// <summary>
		/// The generations of an old chart of all generations: more than any tree holds, as the
		/// charts take every value as a limit.
		/// </summary>
		private const string kAllGenerations = "99";

		private static readonly ILogger appLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!);
		private static ILogger? _log;

		private static readonly Regex _classAttributeRe = new(@"(\bclass\s*=\s*[""'])([^""']*)([""'])", RegexOptions.IgnoreCase);

		private readonly PropertiesContext _pc;
		private readonly XmlDocument _sdf;
		private readonly Dictionary<string, string> _ssValues;
		private readonly ItemFactory _itemFactory = new();

		/// <summary>
		/// Reads the old settings document; the new settings file is the one in the context.
		/// </summary>
		public SdfConverter(PropertiesContext pc, string sdfFilePath)
		{
			_pc = pc;
			SdfFilePath = sdfFilePath;
			// The old program kept the user's files beside its settings file.
			SsInputFolderPath = Path.GetDirectoryName(Path.GetFullPath(sdfFilePath)) ?? string.Empty;
			_sdf = new XmlDocument();
			_sdf.Load(sdfFilePath);
			// An old settings document holds named sections; other XML (a new settings file) is refused.
			if (_sdf.DocumentElement!.SelectSingleNode("s/n") == null)
				throw new XmlException(string.Format("'{0}' is not a settings file of the older (SDF) format.", sdfFilePath));
			_ssValues = GetSsValues(_sdf);
			PropertyMaps = new PropertyMaps(_ssValues, GetGsValues(pc.File));
		}

		/// <summary>
		/// The conversion log. Until a conversion opens its log file, this is the application log.
		/// </summary>
		public static ILogger Log => _log ?? appLog;

		/// <summary>
		/// The path of the last conversion log.
		/// </summary>
		public static string LogFilePath => Path.Combine(ApplicationInformation.LogsFolderPath, kLogFilename);

		public PropertyMaps PropertyMaps { get; }

		public string SdfFilePath { get; }

		/// <summary>
		/// The folder of the old settings file, to which the old item file names are relative.
		/// </summary>
		public string SsInputFolderPath { get; }

		/// <summary>
		/// Number of old items converted into new items.
		/// </summary>
		public int ItemsConverted { get; private set; }

		/// <summary>
		/// Number of texts whose old class names were renamed.
		/// </summary>
		public int TextChanges { get; private set; }

		/// <summary>
		/// Converts the whole document into the context's settings file, with a new log file.
		/// </summary>
		public void Convert()
		{
			OpenLog();
			Log.Info("Converting '{0}' to '{1}'", SdfFilePath, _pc.File.FilePath);

			LogSections();
			ConvertSimpleProperties();
			ConvertPageSets();
			ConvertUserItems();
			ConvertPersonEntryItems();

			var styleConverter = new StyleConverter(_ssValues);
			var oldStyles = _pc.File.GetValueElement("user-styles");
			oldStyles?.ParentNode?.RemoveChild(oldStyles);
			styleConverter.ConvertUserStyles(_pc, _sdf);

			PropertyMaps.LogPropertyWarnings(_sdf);
			new StringsComparison(Log, _sdf).Compare();

			Log.Info("{0} user items converted, {1} user styles created, {2} style selectors and urls changed, {3} texts changed",
				ItemsConverted, styleConverter.UserStylesCreated, styleConverter.Changes, TextChanges);
			Log.Info("Conversion done: {0} errors, {1} warnings", Log.ErrorCount, Log.WarnCount);
			_pc.File.Changed = true;
		}

		#region Log

		/// <summary>
		/// Starts a new log file for this conversion.
		/// </summary>
		private static void OpenLog()
		{
			string logFilePath = LogFilePath;
			string? folder = Path.GetDirectoryName(logFilePath);
			if (!folder.IsNullOrEmpty())
				Directory.CreateDirectory(folder!);
			if (File.Exists(logFilePath))
				File.Delete(logFilePath);
			_log = new FileFactory(logFilePath).GetLogger("SDF");
			_log.ResetCounts();
		}

		/// <summary>
		/// Names the sections the conversion drops.
		/// </summary>
		private void LogSections()
		{
			foreach (XmlElement section in _sdf.DocumentElement!.GetNodeList("s"))
			{
				string name = section.GetChildValue("n", "");
				if (PropertyMaps.IgnoredSections.Contains(name))
					Log.Info("Section '{0}' is not converted", name);
			}
		}

		#endregion

		#region Properties and page sets

		/// <summary>
		/// Sets each new property that one old property gives, by either map.
		/// </summary>
		private void ConvertSimpleProperties()
		{
			foreach (var entry in PropertyMaps.PropertyToGs)
			{
				if (entry.Value.Equals(PropertyMaps.kSignalIgnore))
					continue;
				var (gsKey, value) = PropertyMaps.GetSimplePropertyValueBySS(entry.Key, entry.Value);
				SetValue(gsKey, value);
			}
			foreach (var entry in PropertyMaps.PropertyFromSs)
			{
				var (gsKey, value) = PropertyMaps.GetSimplePropertyValueByGS(entry.Key, entry.Value);
				SetValue(gsKey, value);
			}
		}

		private void SetValue(string gsKey, string? value)
		{
			// A property the old file does not have keeps the new file's value.
			if (value == null)
				return;
			_pc.File.SetPropertyValue(gsKey, value);
			Log.Debug("{0} = '{1}'", gsKey, value);
		}

		/// <summary>
		/// The layout sections become page sets: their scripts, mapped to the new script names, and
		/// their extra texts.
		/// </summary>
		private void ConvertPageSets()
		{
			foreach (var pageSet in PropertyMaps.PagesetSectionsMap)
			{
				var section = _sdf.DocumentElement!.SelectSingleElement("s[n=\"" + pageSet.Key + "\"]");
				if (section == null)
					continue;
				foreach (XmlElement property in section.GetNodeList("p"))
				{
					string name = property.GetChildValue("n", "");
					string value = property.GetChildValue("v", "");
					if (PropertyMaps.ScriptPropertiesMap.TryGetValue(name, out string? scriptProperty))
					{
						if (value.IsNullOrEmpty())
							continue;
						if (!PropertyMaps.ScriptsMap.TryGetValue(name + value, out string? script))
						{
							Log.Warn("{0}.{1} '{2}' has no counterpart; 'Standard' is used", pageSet.Key, name, value);
							script = "Standard";
						}
						SetValue(pageSet.Value + "." + scriptProperty, script);
					}
					else if (PropertyMaps.StaticTextMap.TryGetValue(name, out string? textProperty))
					{
						if (!value.IsNullOrEmpty())
							SetValue(pageSet.Value + "." + textProperty, ConvertText(value));
					}
				}
			}
		}

		#endregion

		#region Items

		/// <summary>
		/// The old user items become the new user items. A converted page for the main page set
		/// replaces the main page of the new-file template.
		/// </summary>
		private void ConvertUserItems()
		{
			var ssItems = _sdf.DocumentElement!.GetNodeList(kQueryUserItems);
			if (ssItems.Count == 0)
				return;
			XmlElement? gsItems = _pc.File.GetValueElement(kUserItemsKey);
			if (gsItems == null)
			{
				_pc.File.SetPropertyValue(kUserItemsKey, string.Empty);
				gsItems = _pc.File.GetValueElement(kUserItemsKey)!;
			}
			var templateItems = new List<XmlElement>();
			foreach (XmlElement item in gsItems.GetNodeList("p"))
				templateItems.Add(item);

			ConvertItems(_pc, gsItems, ssItems);

			bool hasMainPage = false;
			foreach (XmlElement item in gsItems.GetNodeList("p[@k='item-page']"))
			{
				if (!templateItems.Contains(item) && _pc.File.GetValueString(item, "item.pageset", false) == kMainPageSet)
					hasMainPage = true;
			}
			if (hasMainPage)
			{
				foreach (var item in templateItems)
				{
					if (_pc.File.GetValueString(item, "item.pageset", false) == kMainPageSet)
						gsItems.RemoveChild(item);
				}
			}
		}

		/// <summary>
		/// The old person entry items replace the template's.
		/// </summary>
		private void ConvertPersonEntryItems()
		{
			var ssItems = _sdf.DocumentElement!.GetNodeList(kQueryPersonEntryItems);
			if (ssItems.Count == 0)
				return;
			XmlElement? gsItems = _pc.File.GetValueElement(kPersonEntryItemsKey);
			if (gsItems == null)
			{
				_pc.File.SetPropertyValue(kPersonEntryItemsKey, string.Empty);
				gsItems = _pc.File.GetValueElement(kPersonEntryItemsKey)!;
			}
			foreach (XmlElement item in gsItems.GetNodeList("p"))
				gsItems.RemoveChild(item);
			ConvertItems(_pc, gsItems, ssItems);
		}

		/// <summary>
		/// Converts each old item and appends it to the parent, unless its converter already placed
		/// it. An item of an unknown type, an ignored item, or one whose conversion fails is logged
		/// and left out. Consecutive table rows go into one text item that holds them in a table.
		/// </summary>
		public void ConvertItems(PropertiesContext pc, XmlElement gsParent, XmlNodeList ssItems)
		{
			XmlElement? table = null;
			foreach (XmlNode node in ssItems)
			{
				if (node is not XmlElement ssItem)
					continue;
				string type = ssItem.GetAttribute("t");
				string title = ssItem.GetChildValue("title", "");
				if (!_itemFactory.TryGetConverter(ssItem, out IUserItemConverter converter, this))
				{
					string subType = ssItem.GetAttribute("st");
					Log.Warn("Item '{0}' of type '{1}' is not converted", title, (type.IsNullOrEmpty() ? ssItem.Name : type) + (subType.IsNullOrEmpty() ? "" : " " + subType));
					continue;
				}

				XmlElement gsItem;
				try
				{
					gsItem = converter.Convert(pc, gsParent, ssItem);
				}
				catch (Exception ex) when (ex is IOException or FormatException or ArgumentException or XmlException or UnauthorizedAccessException)
				{
					Log.Error("Item '{0}' of type '{1}' is not converted: {2}", title, type, ex.Message);
					continue;
				}

				if (gsItem == null)
					continue;
				if (gsItem.Name == "ignore")
				{
					Log.Warn("Item '{0}' of type '{1}' is not converted: {2}", title, type, gsItem.InnerText);
					continue;
				}
				// A row goes into the table of the rows just before it, or starts a table.
				bool isRow = converter is ItemTableRow { CreatesTableRow: true };
				string row = isRow ? pc.File.GetValueString(gsItem, "item.text", false) : string.Empty;
				if (isRow && table != null)
				{
					string text = pc.File.GetValueString(table, "item.text", false);
					pc.File.SetPropertyValue(table, "item.text", text.Insert(text.Length - kTableEnd.Length, row));
				}
				else
				{
					if (isRow)
						pc.File.SetPropertyValue(gsItem, "item.text", "<table>" + row + kTableEnd);
					if (gsItem.ParentNode == null)
						gsParent.AppendChild(gsItem);
					table = isRow ? gsItem : null;
				}
				pc.File.EnableItems(gsItem);
				ItemsConverted++;
				Log.Info("Item '{0}' of type '{1}' converted to {2}", title, type, gsItem.GetAttribute("k"));

				// The items of an old page are its child items; they go on the new page.
				if (converter is ItemPage)
				{
					var pageItems = ssItem.GetNodeList(kQueryPageItems);
					if (pageItems.Count > 0)
						ConvertItems(pc, gsItem, pageItems);
				}
			}
		}

		/// <summary>
		/// Puts an item that had a page of its own in the old file (it names the page file in
		/// "url") on a new page of the page set. An item with no page file is returned as it is.
		/// </summary>
		public XmlElement AddPageForItem(XmlElement ssElement, XmlElement gsParent, XmlElement gsElement, string pageSet, string title, string enabled, string subjectId)
		{
			string filename = GetFilename(ssElement, PropertyMaps.kPropertyUrl);
			if (filename.IsNullOrEmpty())
				return gsElement;

			XmlDocument doc = gsElement.OwnerDocument!;
			XmlElement page = new PropertyElement(doc, "item-page",
				new PropertyElement(doc, "item.title", FixTitle(title, subjectId)),
				new PropertyElement(doc, "item.enabled", enabled),
				new PropertyElement(doc, "item.filename", filename),
				new PropertyElement(doc, "item.pageset", pageSet)
			).Element;
			AddPageProperties(page, ssElement, enabled, true, subjectId);
			page.AppendChild(gsElement);
			return page;
		}

		/// <summary>
		/// Adds the page properties an old item gives its page: the menu (when addMenu), the
		/// subject person, and the item's enabled state when the page has none.
		/// </summary>
		public void AddPageProperties(XmlElement gsPage, XmlElement ssElement, string enabled, bool addMenu, string subjectId)
		{
			if (addMenu)
			{
				string menu = PropertyMaps.TransformEnum(ssElement.GetChildValue(PropertyMaps.kPropertyMenu, ""), PropertyMaps.kMenuChoiceEnums, "")!;
				if (!menu.IsNullOrEmpty())
					_pc.File.SetPropertyValue(gsPage, "item.menu", menu);
			}
			if (!subjectId.IsNullOrEmpty())
				_pc.File.SetPropertyValue(gsPage, "item.subject", subjectId);
			if (!enabled.IsNullOrEmpty() && gsPage.SelectSingleElement(PropertyFile.GetSelectKey("item.enabled")) == null)
				_pc.File.SetPropertyValue(gsPage, "item.enabled", enabled);
		}

		/// <summary>
		/// Renames the old image class names in the class attributes of a user text
		/// (<c>class="spileft"</c> becomes <c>class="gs-img-left"</c>).
		/// </summary>
		public string ConvertText(string text)
		{
			if (text.IsNullOrEmpty())
				return text;
			string converted = _classAttributeRe.Replace(text, m =>
			{
				string[] names = m.Groups[2].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < names.Length; i++)
					names[i] = PropertyMaps.TransformEnum(names[i], PropertyMaps.kCssClassEnums)!;
				return m.Groups[1].Value + string.Join(" ", names) + m.Groups[3].Value;
			});
			if (!converted.Equals(text))
				TextChanges++;
			return converted;
		}

		#endregion

		#region Item helpers

		/// <summary>
		/// A chart with no title of its own is titled with its subject's name ([S]).
		/// </summary>
		public static string FixTitle(string title, string subjectId)
		{
			if (string.IsNullOrWhiteSpace(title) && !subjectId.IsNullOrEmpty())
				return "[S]";
			return title ?? string.Empty;
		}

		/// <summary>
		/// The page file name of an old item: the value of the property, with no folder and no
		/// extension and made web safe, as the new item.filename holds it ("pages\family.htm"
		/// gives "family").
		/// </summary>
		public static string GetFilename(XmlElement ssElement, string property)
		{
			string value = ssElement.GetChildValue(property, "").Trim();
			if (value.IsNullOrEmpty())
				return value;
			return WebSafeFileName.SafeName(Path.GetFileNameWithoutExtension(FolderSet.NormalizeSeparators(value)));
		}

		/// <summary>
		/// The number of generations of an old chart; "All" and an empty value mean all generations.
		/// </summary>
		public static string GetChartGenerations(XmlElement ssElement)
		{
			string value = ssElement.GetChildValue(PropertyMaps.kPropertyGenerations, "").Trim();
			return int.TryParse(value, out int count) ? count.ToString() : kAllGenerations;
		}

		/// <summary>
		/// Adds the box geometry of an old box chart.
		/// </summary>
		public static void AddChartBoxProperties(XmlElement ssElement, XmlElement gsElement)
			=> AddBoxGeometry(ssElement, gsElement, "item-box-geometry");

		/// <summary>
		/// Adds the box geometry of an old relationship chart.
		/// </summary>
		public static void AddChartBoxRelProperties(XmlElement ssElement, XmlElement gsElement)
			=> AddBoxGeometry(ssElement, gsElement, "item-box-rel-geometry");

		private static void AddBoxGeometry(XmlElement ssElement, XmlElement gsElement, string group)
		{
			XmlDocument doc = gsElement.OwnerDocument!;
			AddIfSet(doc, ssElement, gsElement, PropertyMaps.kPropertyBoxWidth, group + ".width");
			AddIfSet(doc, ssElement, gsElement, PropertyMaps.kPropertyBoxHeight, group + ".height");
			AddIfSet(doc, ssElement, gsElement, PropertyMaps.kPropertyConnectorWidth, group + ".connector-width");
			AddIfSet(doc, ssElement, gsElement, PropertyMaps.kPropertyConnectorOffset, group + ".connector-offset");
			AddIfSet(doc, ssElement, gsElement, PropertyMaps.kPropertyRowLeading, group + ".row-leading");
		}

		private static void AddIfSet(XmlDocument doc, XmlElement ssElement, XmlElement gsElement, string ssProperty, string gsKey)
		{
			string value = ssElement.GetChildValue(ssProperty, "");
			if (!value.IsNullOrEmpty())
				gsElement.AppendChild(new PropertyElement(doc, gsKey, value).Element);
		}

		#endregion

		#region Values

		/// <summary>
		/// The old properties as "Section.Property" = value.
		/// </summary>
		private static Dictionary<string, string> GetSsValues(XmlDocument sdf)
		{
			var values = new Dictionary<string, string>();
			foreach (XmlElement section in sdf.DocumentElement!.GetNodeList("s"))
			{
				string sectionName = section.GetChildValue("n", "");
				foreach (XmlElement property in section.GetNodeList("p"))
				{
					string name = property.GetChildValue("n", "");
					if (!name.IsNullOrEmpty())
						values[sectionName + "." + name] = property.GetChildValue("v", "");
				}
			}
			return values;
		}

		/// <summary>
		/// The top-level values of the new settings file.
		/// </summary>
		private static Dictionary<string, string> GetGsValues(PropertyFile file)
		{
			var values = new Dictionary<string, string>();
			foreach (XmlElement property in file.DocumentElement.GetNodeList("p"))
				values[property.GetAttribute("k")] = property.GetAttribute("v");
			return values;
		}

		#endregion
	}
}
