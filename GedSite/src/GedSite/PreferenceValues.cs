/*
 * Moves three user-interface settings between the application's settings store and a small XML
 * element. Load writes a root p element keyed "preferences", with one child p per setting carrying
 * k (key) and v (value) attributes. It then parses that text and returns the root. Save finds each
 * child by its k attribute and writes the value back into the settings, using a fixed default when
 * the element is absent.
 */
using System.Xml;
using CalnoVia.Html;
using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite
{
	/// <summary>
	/// User interface preferences.
	/// </summary>
	internal sealed class PreferenceValues : IExternalDocument
	{
		private const string kKeyKey = "k";
		private const string kKeyValue = "v";

		private const string kProperty = "p";



		public XmlElement Load()
		{
			HtmlBuilder xml = new HtmlBuilder();
			xml.TagOpen(kProperty, HtmlUtility.GetAttribute(kKeyKey, "preferences"));

			WritePreferenceToXml(xml, "preferences.upgrade-query-period", Properties.Settings.Default.upgrade_query_period);
			// The boolean is stored as the text 1 or 0, and Save reads it back through
			// GetAttributeBoolean.
			WritePreferenceToXml(xml, "preferences.show-list-item-tooltips", Properties.Settings.Default.ui_show_list_tooltips ? "1" : "0");
			WritePreferenceToXml(xml, "preferences.default-html-editor", Properties.Settings.Default.ui_default_html_editor);
			
			xml.TagClose();

			XmlDocument resultDoc = new XmlDocument();
			resultDoc.LoadXml(xml.ToString());
			return resultDoc.DocumentElement;
		}

		private static void WritePreferenceToXml(HtmlBuilder xml, string key, string value)
		{
			xml.Tag(kProperty, string.Empty, HtmlUtility.GetAttribute(kKeyKey, key), HtmlUtility.GetAttribute(kKeyValue, value));
		}

		public void Save(XmlElement dataElement)
		{
			Properties.Settings.Default.upgrade_query_period = GetPreferenceString(dataElement, "preferences.upgrade-query-period", "never");
			Properties.Settings.Default.ui_show_list_tooltips = GetPreferenceBoolean(dataElement, "preferences.show-list-item-tooltips", true);
			Properties.Settings.Default.ui_default_html_editor = GetPreferenceString(dataElement, "preferences.default-html-editor", "html");
		}

		private static bool GetPreferenceBoolean(XmlElement dataElement, string key, bool defaultValue)
		{
			// Matches the first child p whose k attribute equals the key. The key is spliced into
			// the XPath unescaped, so it must not contain a single quote.
			XmlElement preferenceElement = dataElement.SelectSingleNode(kProperty + "[@" + kKeyKey + "='" + key + "']") as XmlElement;
			if (preferenceElement != null)
			{
				return preferenceElement.GetAttributeBoolean(kKeyValue, false);
			}

			return defaultValue;
		}

		private static string GetPreferenceString(XmlElement dataElement, string key, string defaultValue)
		{
			XmlElement preferenceElement = dataElement.SelectSingleNode(kProperty + "[@" + kKeyKey + "='" + key + "']") as XmlElement;
			if (preferenceElement != null)
			{
				// If the element exists but has no v attribute, GetAttribute returns an empty
				// string rather than the default.
				return preferenceElement.GetAttribute(kKeyValue);
			}

			return defaultValue;
		}
	}
}
