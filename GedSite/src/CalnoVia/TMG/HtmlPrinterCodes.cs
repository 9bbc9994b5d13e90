using System.Text;
using System.Text.RegularExpressions;

namespace CalnoVia.TMG;

	/// <summary>
	/// Replaces TMG printer codes with HTML: bold, italic, underline, superscript, subscript and
	/// small capitals become elements, [CR:] a line break, [URL:] and [EMAIL:] links, [HTML:] text is
	/// kept as it is and [HID:] text is dropped. Codes it does not know are removed, their text kept.
	/// </summary>
	public sealed class HtmlPrinterCodes : IPrinterCodes
	{
		private static readonly Regex _code = new Regex(@"\[(?<end>:)?(?<name>[A-Z]+)(?<start>:)?(?<value>[^\]]*)\]", RegexOptions.Compiled);
		private static readonly Regex _hidden = new Regex(@"\[HID:\].*?\[:HID\]", RegexOptions.Compiled | RegexOptions.Singleline);
		private static readonly Regex _link = new Regex(@"\[(?<name>URL|EMAIL|WEB):\](?<target>.*?)\[:\k<name>\]", RegexOptions.Compiled | RegexOptions.Singleline);

		private static readonly Dictionary<string, string> _elements = new Dictionary<string, string>
		{
			{ "BOLD", "b" },
			{ "ITAL", "i" },
			{ "UND", "u" },
			{ "SUP", "sup" },
			{ "SUB", "sub" },
		};

		public string Convert(string text)
		{
			if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0)
				return text;
			text = _hidden.Replace(text, string.Empty);
			text = _link.Replace(text, m =>
			{
				string target = m.Groups["target"].Value.Trim();
				string href = m.Groups["name"].Value == "EMAIL" ? "mailto:" + target : target;
				return "<a href=\"" + href + "\">" + target + "</a>";
			});
			return _code.Replace(text, m =>
			{
				string name = m.Groups["name"].Value;
				bool isEnd = m.Groups["end"].Success;
				if (!isEnd && !m.Groups["start"].Success)
					return m.Value;
				if (_elements.TryGetValue(name, out string? element))
					return isEnd ? "</" + element + ">" : "<" + element + ">";
				switch (name)
				{
					case "CAP":
						return isEnd ? "</span>" : "<span style=\"font-variant: small-caps\">";
					case "CR":
						return "<br>";
					default:
						// [HTML:] and every other code: the text between start and end stays.
						return string.Empty;
				}
			});
		}
	}
