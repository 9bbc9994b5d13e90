/*
 * Reports where the string settings of a loaded SDF document differ from the standard defaults
 * file for its site language. Compare first reads pd.xml under the SDF folder to learn which
 * section names lie below the "Strings" section. It then picks a defaults file by mapping the site
 * language, loads that file's values into a dictionary keyed "section.property", and walks the
 * SDF's sections, logging a warning for each property whose value differs. If any of these lookups
 * fails, Compare returns without logging anything.
 */
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GedSite.SDF
{
	internal class StringsComparison
	{
		/// <summary>
		/// Static and filled by the first constructor call, so every instance shares one language
		/// table.
		/// </summary>
		private static Dictionary<string, string> _languageToDefault;
		private readonly ILogger _log;
		private readonly XmlDocument _sdf;

		public StringsComparison(ILogger log, XmlDocument sdf)
		{
			if (_languageToDefault == null)
			{
				_languageToDefault = GetLanguageToDefault();
			}
			_log = log;
			_sdf = sdf;
		}

		internal void Compare()
		{
			string basePath = Path.Combine(ApplicationInformation.RtPath.GetPath("SDF"));
			HashSet<string> sectNames = GetStringSectionNames(basePath);
			if (sectNames == null)
			{
				return;
			}

			string defaultsFilePath = GetDefaultsFilePath(basePath);
			if (defaultsFilePath.IsNullOrEmpty())
			{
				return;
			}
			Dictionary<string, string> defaults = GetDefaultValues(defaultsFilePath, sectNames);

			_log.Info("********************");
			_log.Info($"Strings Comparison with '{Path.GetFileNameWithoutExtension(defaultsFilePath)}'");
			int diffs = 0;
			XmlNodeList sectNodes = _sdf.DocumentElement.GetNodeList("s");
			foreach (XmlElement sectNode in sectNodes)
			{
				string sectName = sectNode.GetChildValue("n", "");
				// Sections not listed under Strings in pd.xml are skipped, so only string settings
				// are compared.
				if (sectName.IsNullOrEmpty() || !sectNames.Contains(sectName))
				{
					continue;
				}
				XmlNodeList propNodes = sectNode.GetNodeList("p");
				foreach (XmlElement propNode in propNodes)
				{
					string propName = propNode.GetChildValue("n", "");
					if (propName.IsNullOrEmpty())
					{
						continue;
					}
					string propValue = propNode.GetChildValue("v", "");
					string key = $"{sectName}.{propName}";
					// Only keys present in both documents are reported, and their text is compared
					// ordinally and with case. A section named A with a property B gives the key
					// "A.B".
					if (defaults.TryGetValue(key, out var defaultValue) && !defaultValue.Equals(propValue))
					{
						diffs++;
						_log.Warn($"{key} default is '{defaultValue}', SDF value is '{propValue}'");
					}
				}
			}
			
			_log.Info($"{diffs} Strings differences");
			_log.Info("********************");
		}

		private static Dictionary<string, string> GetDefaultValues(string defaultsFilePath, HashSet<string> sectNames)
		{
			Dictionary<string, string> values = new ();
			XmlDocument doc = new XmlDocument();
			doc.Load(defaultsFilePath);
			XmlNodeList sectNodes = doc.DocumentElement.GetNodeList("s");
			foreach (XmlElement sectNode in sectNodes)
			{
				string sectName = sectNode.GetChildValue("n", "");
				if (sectName.IsNullOrEmpty() || !sectNames.Contains(sectName))
				{
					continue;
				}
				XmlNodeList propNodes = sectNode.GetNodeList("p");
				foreach (XmlElement propNode in propNodes)
				{
					string propName = propNode.GetChildValue("n", "");
					if (propName.IsNullOrEmpty())
					{
						continue;
					}
					string propValue = propNode.GetChildValue("v", "");
					string key = $"{sectName}.{propName}";
					// Add throws if the defaults file repeats a section and property pair.
					values.Add(key, propValue);
				}
			}
			return values;
		}

		private static HashSet<string> GetStringSectionNames(string basePath)
		{
			string pdPath = Path.Combine(basePath, "pd.xml");
			if (!File.Exists(pdPath))
			{
				return null;
			}
			XmlDocument pd = new XmlDocument();
			pd.Load(pdPath);
			HashSet<string> sectNames = new ();
			// A null result here, or a missing pd.xml, makes Compare stop without logging.
			XmlElement strings = pd.DocumentElement.SelectSingleElement("s[n=\"Strings\"]");
			if (strings == null)
			{
				return null;
			}
			// descendant::s collects nested sections at any depth under Strings, not just direct
			// children.
			var sections = strings.GetNodeList("descendant::s");
			foreach (XmlElement sect in sections)
			{
				string name = sect.GetChildValue("n", "(unknown)");
				if (!name.IsNullOrEmpty())
				{
					sectNames.Add(name);
				}
			}
			return sectNames;
		}

		private string GetDefaultsFilePath(string basePath)
		{
			// The XPath starts with //, so the Site Language property is found anywhere in the
			// document.
			string language = _sdf.DocumentElement.GetChildValue("//s[n=\"Language\"]/p[n=\"Site Language\"]/v", "");
			if (language.IsNullOrEmpty())
			{
				return string.Empty;
			}
			if (!_languageToDefault.TryGetValue(language, out var baseName))
			{
				return string.Empty;
			}

			// For example, "Alternate" maps to "English (U.S.)", which gives the file "English
			// (U.S.) - Standard.sdf" under basePath.
			string filePath = Path.Combine(basePath, $"{baseName} - Standard.sdf");
			if (!File.Exists(filePath))
			{
				return string.Empty;
			}
			return filePath;
		}

		private static Dictionary<string, string> GetLanguageToDefault()
		{
			// Lookups ignore case, so "danish" finds the same entry as "Danish". Several language
			// variants share one base name.
			return new (StringComparer.OrdinalIgnoreCase)
			{
				{ "Alternate",      "English (U.S.)" },
				{ "Danish",         "Danish" },
				{ "Dutch",          "Dutch" },
				{ "English (U.S.)", "English (U.S.)" },
				{ "English2",       "English (U.S.)" },
				{ "English (UK)",   "English (UK)" },
				{ "French",         "French" },
				{ "German",         "German" },
				{ "Italian",        "Italian" },
				{ "Norwegian",      "Norwegian" },
				{ "Norwegian2",     "Norwegian" },
				{ "Norwegian3",     "Norwegian" },
				{ "Portuguese",     "Portuguese" },
				{ "SS1",            "English (U.S.)" },
				{ "SS2",            "English (U.S.)" },
				{ "SS3",            "English (U.S.)" }
			};
		}
	}
}
