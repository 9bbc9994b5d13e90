/*
 * Converts user style definitions from an SDF document into "user-style" entries in the properties
 * file held by a PropertiesContext. ConvertUserStyles creates the container element and fills it
 * in a fixed order: a hard-wired system style, a subtitle style built from the values dictionary
 * given to the constructor, sections User-user-u1 to u5 as structured styles, and User-user-f1 to
 * f15 as free-form styles. Selectors and url() references are rewritten along the way by two
 * regexes and a selector map. Changes counts each rewrite, UserStylesCreated counts the styles
 * appended, and both counters accumulate across calls on one instance.
 */
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace GedSite.SDF
{
	internal class StyleConverter
	{
		/// <summary>
		/// Flat settings keyed "class.property". ConvertSpecial reads only the keys that start with
		/// a given class prefix.
		/// </summary>
		private readonly Dictionary<string, string> _ssValues;

		private readonly Regex _cssHrefRe;
		private readonly Regex _cssSelectorRe;
		private readonly char[] _slashes;
		private readonly Dictionary<string, string> _selectorMap;

		public StyleConverter(Dictionary<string, string> values)
		{
			_ssValues = values;
			// Captures the text inside url(...) without optional single or double quotes, so
			// url('bg.png') gives group 1 "bg.png".
			_cssHrefRe = new Regex(@"url\(['""]?([^'"")]+)['""]?\)", RegexOptions.IgnoreCase);
			// Matches a '.' or '#' followed by characters up to a space, comma, backslash or '{'.
			// For example, in ".narr p" it matches ".narr".
			_cssSelectorRe = new Regex(@"([.#])([^ ,\\{]+)", RegexOptions.IgnoreCase);
			_slashes = new char[] { '/', '\\' };
			// A regex match must equal a key exactly, case included, because the dictionary uses
			// the default comparer. For example, ".narr" becomes ".gs-pe-p".
			_selectorMap = new Dictionary<string, string>
			{
				{ ".caldayonly", ".gs-cal-range-day" },
				{ ".calendar",   ".gs-cal-range-month" },
				{ ".cf",         ".gs-cf" },
				{ ".cbp",        ".gs-c-box" },
				{ ".cdb",        ".gs-c-dup" },
				{ ".csb",        ".gs-c-subject" },
				{ ".cfb",        ".gs-c-gf" },
				{ ".cmb",        ".gs-c-gm" },
				{ ".cspb",       ".gs-c-spouse" },
				{ ".cub",        ".gs-c-gu" },
				{ ".id",         ".gs-img" },
				{ ".itp",        ".gs-pe" },
				{ ".narr",       ".gs-pe-p" },
				{ ".pid",        ".gs-img" },
				{ ".pidc",       ".gs-img-text" },
				{ ".ptc",        ".gs-img-text" },
				{ ".ptd",        ".gs-img-text" },
				{ ".sect-ls",    ".gs-pe-gil" },
				{ ".sect-sn",    ".gs-sn" },
				{ ".sed",        ".gs-img" },
				{ ".sinfo",      ".gs-pe-gil" },
				{ ".spi",        ".gs-img" },
				{ ".spicenter",  ".gs-img-center" },
				{ ".spileft",    ".gs-img-left" },
				{ ".spiright",   ".gs-img-right" },
				{ ".ss-lop",     ".gs-lop" },
				{ "#container",  ".gs-container" },
				{ "#content",    ".gs-content" },
				{ "#extra",      ".gs-extra" },
				{ "#footer",     ".gs-footer" },
				{ "#header",     ".gs-header" },
				{ "#sidebar",    ".gs-sidebar" },
				{ "#wrapper",    ".gs-wrapper" },
				{ "#menutop",    ".gs-menutop" },
				{ "ul.menutop",  ".gs-menutop ul.gs-menu" },
				{ ".menutop",    ".gs-menutop ul.gs-menu" },
				{ "#menubar",    ".gs-menubar" },
				{ "ul.menubar",  ".gs-menutop ul.gs-menu" },
				{ ".menubar",    ".gs-menubar .gs-menu" },
				{ ".menuside",   ".gs-menuside .gs-menu" },
				{ "ul.menuside", ".gs-menuside ul.gs-menu" },
				{ "#menubottom", ".gs-menubottom" },
				{ "ul.menubottom", ".gs-menubottom ul.gs-menu" },
				{ ".menubottom", ".gs-menubottom ul.gs-menu" },
				{ "#chartpages", ".gs-pageset-chartpage" },
				{ "#custom1",    ".gs-pageset-custom1" },
				{ "#custom2",    ".gs-pageset-custom2" },
				{ "#imagepages", ".gs-pageset-imagepage" },
				{ "#listpages",  ".gs-pageset-userpage" },
				{ "#mainpage",   ".gs-pageset-mainpage" },
				{ "#personindexes", ".gs-pageset-name-index" },
				{ "#personpages", ".gs-pageset-personpage" },
				{ "#sourcepages", ".gs-pageset-sourcepage" },
				{ "#surnameindex", ".gs-pageset-name-index" },
				{ "#userpages",  ".gs-pageset-userpage" }
			};
		}

		public int Changes { get; private set; }

		public int UserStylesCreated { get; private set; }

		private void ConvertFreeform(PropertiesContext pc, XmlDocument sdf, XmlElement gsUserStyles)
		{
			// Reads sections User-user-f1 to User-user-f15. A missing section comes back null, and
			// the overload skips it.
			for (int i = 1; i < 16; i++)
			{
				string tagName = "User-user-f" + (i).ToString();
				XmlElement ssParent = sdf.DocumentElement.SelectSingleElement("s[n=\"" + tagName + "\"]");
				ConvertFreeform(pc, ssParent, i, gsUserStyles);
			}
		}

		private void ConvertFreeform(PropertiesContext pc, XmlElement ssParent, int index, XmlElement userstyles)
		{
			XmlDocument doc = pc.File.DocumentElement.OwnerDocument;
			if (ssParent != null)
			{
				XmlNodeList propNodes = ssParent.GetNodeList("p");
				SsUserStyle userStyle = new ();
				string selector = string.Empty;
				// Properties are read in document order. A selector- property sets the pending
				// selector, and the next non-empty parameters- property pairs with it to form one
				// parameter. A parameters- property with no pending selector is dropped, and the
				// pending selector is cleared after every parameters- property.
				foreach (XmlElement propNode in propNodes)
				{
					string propName = propNode.GetChildValue("n", "");
					string propValue = propNode.GetChildValue("v", "");
					switch (propName)
					{
						case "Description":
							userStyle.Description = propValue;
							break;
						case "Enabled":
							userStyle.Enabled = propValue;
							break;
						// RuleCode values are ignored.
						case "RuleCode":
							break;
						default:
							if (propValue.IsNullOrEmpty())
							{
								break;
							}
							if (propName.StartsWith("selector-"))
							{
								selector = ConvertUsSelector(propValue);
								break;
							}
							else if (propName.StartsWith("parameters-"))
							{
								if (!selector.IsNullOrEmpty() && !propValue.IsNullOrEmpty())
								{
									propValue = ConvertUsParameter(propValue);
									userStyle.AddProperty(selector, propValue);
								}
								selector = string.Empty;
								break;
							}
							break;
					}
				}
				if (userStyle.Parameters.Count > 0)
				{
					// An empty description falls back to "Free Form N", for example "Free Form 3"
					// for section f3.
					string description = userStyle.Description.IsNullOrEmpty() ? $"Free Form {index}" : userStyle.Description;
					XmlElement element = new PropertyElement(doc, "user-style",
						new PropertyElement(doc, "item.title", description),
						new PropertyElement(doc, "item.enabled", userStyle.Enabled),
						new PropertyElement(doc, "item.description", userStyle.Description)
					).Element;
					// Pairs are numbered from 1, so the second pair becomes user-style.selector-2
					// and user-style.parameters-2.
					for (int i = 0; i < userStyle.Parameters.Count; i++)
					{
						SsUserStyleParameter parameter = userStyle.Parameters[i];
						element.AppendChild(new PropertyElement(doc, "user-style.selector-" + (i+1).ToString(), parameter.Name));
						element.AppendChild(new PropertyElement(doc, "user-style.parameters-" + (i+1).ToString(), parameter.Value));
					}
					userstyles.AppendChild(element);
					UserStylesCreated++;
				}
			}
		}

		private void ConvertPredefined(XmlElement gsUserStyles)
		{
			// Holds a single hard-wired rule. Each added entry yields one more numbered selector
			// and parameter pair.
			List<KeyValuePair<string, string>> properties = new ()
			{
				new ("hr", "margin:1em auto 0 auto")
			};
			XmlDocument doc = gsUserStyles.OwnerDocument;
			XmlElement element = new PropertyElement(doc, "user-style",
				new PropertyElement(doc, "item.title", "Second Site System Styles"),
				new PropertyElement(doc, "item.description", "Hard-wired")
			).Element;
			for (int i = 0; i < properties.Count; i++)
			{
				KeyValuePair<string, string> kvp = properties[i];
				element.AppendChild(new PropertyElement(doc, "user-style.selector-" + (i + 1).ToString(), kvp.Key));
				element.AppendChild(new PropertyElement(doc, "user-style.parameters-" + (i + 1).ToString(), kvp.Value));
			}
			gsUserStyles.AppendChild(element);
			UserStylesCreated++;
		}

		private void ConvertSpecial(PropertiesContext pc, XmlElement gsUserStyles)
		{
			ConvertPredefined(gsUserStyles);
			// ConvertPredefined runs first, so the fixed style comes before the subtitle style in
			// the output.
			ConvertSpecial(pc, gsUserStyles, "System-system-subtitle", "Site SubTitle", "Created from Second Site System style 'Pages.SubTitle'");
		}

		private void ConvertSpecial(PropertiesContext pc, XmlElement gsUserStyles, string ssClass, string title, string description)
		{
			List<SsUserStyleParameter> parameters = new ();
			foreach (KeyValuePair<string, string> kvp in _ssValues)
			{
				if (kvp.Key.StartsWith(ssClass))
				{
					// The text after the dot is used as the CSS property name. Names that begin
					// with an uppercase letter are skipped.
					string name = kvp.Key.SplitAt('.').Item2;
					if (!char.IsUpper(name[0]))
					{
						string value = kvp.Value;
						// theme: references are resolved through the properties file as
						// "theme-..." names. Values that end up empty or equal to "inherit" are
						// dropped.
						if (value.StartsWithIgnoreCase("theme:"))
						{
							value = value.Replace("theme:", "theme-");
							value = pc.File.GetValueString(value, true);
						}
						if (!value.IsNullOrEmpty() && !value.EqualsIgnoreCase("inherit"))
						{
							parameters.Add(new SsUserStyleParameter(name, value));
						}
					}
				}
			}
			if (parameters.Count > 0)
			{
				XmlDocument doc = gsUserStyles.OwnerDocument;
				XmlElement element = new PropertyElement(doc, "user-style",
					new PropertyElement(doc, "item.title", title),
					new PropertyElement(doc, "item.description", description)
				).Element;
				// The selector is always .gs-subtitle, whatever ssClass is.
				element.AppendChild(new PropertyElement(doc, "user-style.selector-1", ".gs-subtitle"));
				StringBuilder sb = new StringBuilder();
				AppendParameters(pc, sb, parameters);
				element.AppendChild(new PropertyElement(doc, "user-style.parameters-1", sb.ToString()));
				gsUserStyles.AppendChild(element);
				UserStylesCreated++;
			}
		}

		/// <summary>
		/// Builds one declaration string. Each parameter becomes "name:value; ", with a semicolon
		/// added if it is missing. A parameter named "other" contributes its value as raw
		/// declarations. For example, ("color", "red") and ("other", "margin:0") give "color:red;
		/// margin:0; ".
		/// </summary>
		private static void AppendParameters(PropertiesContext pc, StringBuilder sb, List<SsUserStyleParameter> parameters)
		{
			foreach (SsUserStyleParameter parameter in parameters)
			{
				string value = parameter.Value;
				// Resolves theme: references again here, because the structured path passes raw
				// values.
				if (value.StartsWithIgnoreCase("theme:"))
				{
					value = value.Replace("theme:", "theme-");
					value = pc.File.GetValueString(value, true);
				}
				value = value.Trim();
				if (!value.EndsWith(";", StringComparison.Ordinal))
				{
					value += ";";
				}
				if (parameter.Name.Equals("other"))
				{
					sb.Append(value).Append(' ');
				}
				else
				{
					sb.Append(parameter.Name).Append(':').Append(value).Append(' ');
				}
			}
		}

		private void ConvertStructured(PropertiesContext pc, XmlDocument sdf, XmlElement userstyles)
		{
			for (int i = 1; i < 6; i++)
			{
				string tagName = "User-user-u" + (i).ToString();
				XmlElement ssParent = sdf.DocumentElement.SelectSingleElement("s[n=\"" + tagName + "\"]");
				ConvertStructured(pc, ssParent, i, userstyles);
			}
		}

		private void ConvertStructured(PropertiesContext pc, XmlElement ssParent, int index, XmlElement userstyles)
		{
			XmlDocument doc = pc.File.DocumentElement.OwnerDocument;
			if (ssParent != null)
			{
				// Counts border-color entries that only name the theme border colour, so that a
				// style holding nothing else is not written.
				int borderColors = 0;
				XmlNodeList propNodes = ssParent.GetNodeList("p");
				SsUserStyle userStyle = new ();
				foreach (XmlElement propNode in propNodes)
				{
					string propName = propNode.GetChildValue("n", "");
					string propValue = propNode.GetChildValue("v", "");
					switch (propName)
					{
						case "Description":
							userStyle.Description = propValue;
							break;
						case "Enabled":
							userStyle.Enabled = propValue;
							break;
						case "selector":
							userStyle.Selector = ConvertUsSelector(propValue);
							break;
						case "background-image":
							if (propValue.Equals("none"))
							{
								break;
							}
							userStyle.AddProperty(propName, propValue);
							break;
						case "border-color":
							if (propValue.Equals("theme:backcolor.border-color"))
							{
								borderColors++;
							}
							userStyle.AddProperty(propName, propValue);
							break;
						case "border-width":
							if (propValue.IsNullOrEmpty() || propValue.Equals("0"))
							{
								break;
							}
							// Bare widths get a px unit, so "2" becomes "2px". Empty values and
							// "0" are skipped.
							userStyle.AddProperty(propName, propValue + "px");
							break;
						case "RuleCode":
							break;
						default:
							if (propValue.EqualsIgnoreCase("Inherit") || propValue.IsNullOrEmpty())
							{
								break;
							}
							userStyle.AddProperty(propName, propValue);
							break;
					}
				}
				// For example, a section whose only setting is that theme border-color gives 1 − 1
				// = 0, so no style is written.
				if (userStyle.Parameters.Count - borderColors > 0)
				{
					StringBuilder sb = new StringBuilder();
					AppendParameters(pc, sb, userStyle.Parameters);
					// The stock description text is replaced by "Structured N", just as an empty
					// description is.
					string description = userStyle.Description.IsNullOrEmpty() || userStyle.Description.Equals("Used for rules specified by the user") ? $"Structured {index}" : userStyle.Description;
					XmlElement element = new PropertyElement(doc, "user-style",
						new PropertyElement(doc, "item.title", description),
						new PropertyElement(doc, "item.enabled", userStyle.Enabled),
						new PropertyElement(doc, "user-style.selector-1", userStyle.Selector),
						new PropertyElement(doc, "user-style.parameters-1", sb.ToString())
					).Element;
					userstyles.AppendChild(element);
					UserStylesCreated++;
				}
			}
		}

		public void ConvertUserStyles(PropertiesContext pc, XmlDocument sdf)
		{
			// The container is appended to the properties file root before it is filled, so every
			// converted style lands under it.
			XmlElement gsElement = new PropertyElement(pc.File.DocumentElement.OwnerDocument, "user-styles").Element;
			pc.File.DocumentElement.AppendChild(gsElement);
			ConvertSpecial(pc, gsElement);
			ConvertStructured(pc, sdf, gsElement);
			ConvertFreeform(pc, sdf, gsElement);
		}

		private string ConvertUsParameter(string text)
		{
			text = _cssHrefRe.Replace(text, (Match m) =>
			{
				string href = m.Groups[1].Value;
				// Values that start with "." or "[", or that contain "://", are left unchanged.
				bool isUrlForSchema = (href.IndexOf("://") != -1);
				if (href.StartsWith(".", StringComparison.Ordinal) || href.StartsWith("[", StringComparison.Ordinal) || isUrlForSchema)
				{
					return m.Value;
				}
				Changes++;
				// A path containing a slash gets "../" and a bare file name gets "../up/". So
				// "bg.png" becomes url("../up/bg.png") and "img/bg.png" becomes
				// url("../img/bg.png").
				string prefix = href.IndexOfAny(_slashes) != -1 ? "../" : "../up/";
				return "url(\"" + prefix + href + "\")";
			});

			// A closing brace means the parameter holds whole rules with their own selectors, so
			// those selectors are mapped as well.
			if (text.IndexOf('}') != -1)
			{
				text = ConvertUsSelector(text);
			}
			return text;
		}

		private string ConvertUsSelector(string text)
		{
			return _cssSelectorRe.Replace(text, (Match m) =>
			{
				// Matches not in the map are returned unchanged and are not counted.
				if (_selectorMap.TryGetValue(m.Value, out var result))
				{
					Changes++;
					return result;
				}
				return m.Value;
			});
		}

		public static string GetCssValue(string value)
		{
			// We assume that for the known color and image values that you would find as a parameter you
			// will do something like '.menubar { background-color: @theme-backcolor.button-bottom; }'
			if (value.StartsWithIgnoreCase("theme:"))
			{
				value = value.Replace("theme:", "@theme-");
				value = value.Replace("theme-backcolor.image-box-", "theme-backcolor.image-container-");
			}
			else if (value.StartsWithIgnoreCase("system:"))
			{
				value = value.Replace("system:", "@styles-");
			}
			else if (value.StartsWithIgnoreCase("menu:"))
			{
				return string.Empty;
			}
			return value;
		}
	}
}
