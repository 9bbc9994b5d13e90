using System.Text.RegularExpressions;

namespace CalnoVia.TMG;

	/// <summary>
	/// The role labels and role sentences of a tag type (T.TSENTENCE) or the local sentences of a
	/// witness (E.WSENTENCE), for one language.
	/// </summary>
	/// <remarks>
	/// TSENTENCE holds a [LABELS:]…[:LABELS] block with [RL=role] entries, each with a label per
	/// [L=language], followed by one block per [L=language] with a sentence per [R=role], each
	/// possibly preceded by a [C=…] condition. Text without [R=] codes is the principal sentence.
	/// </remarks>
	internal sealed class TmgSentences
	{
		/// <summary>The role TMG gives principals.</summary>
		public const string kPrincipalRole = "00001";

		/// <summary>The role TMG gives witnesses.</summary>
		public const string kWitnessRole = "00002";

		/// <summary>Separates the male and female form of a sentence.</summary>
		public const string kDelimiter = "$!&";

		private static readonly Regex _labels = new Regex(@"\[LABELS:\](?<labels>.*?)\[:LABELS\]", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		private static readonly Regex _language = new Regex(@"\[L=(?<language>[A-Z0-9]+)\]", RegexOptions.IgnoreCase);
		private static readonly Regex _roleLabel = new Regex(@"\[RL=(?<role>[^\]]*)\]", RegexOptions.IgnoreCase);
		private static readonly Regex _role = new Regex(@"\[R=(?<role>[^\]]*)\]", RegexOptions.IgnoreCase);
		private static readonly Regex _condition = new Regex(@"^\s*\[C=[^\]]*\]", RegexOptions.IgnoreCase);

		private static readonly Dictionary<string, string> _languages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "af", "AFRIKAANS" },
			{ "da", "DANISH" },
			{ "nl", "DUTCH" },
			{ "en", "ENGLISH" },
			{ "en-gb", "ENGLISHUK" },
			{ "fi", "FINNISH" },
			{ "fr", "FRENCH" },
			{ "de", "GERMAN" },
			{ "it", "ITALIAN" },
			{ "nb", "NORWEGIAN" },
			{ "no", "NORWEGIAN" },
			{ "pt", "PORTUGUES" },
			{ "es", "SPANISH" },
		};

		/// <summary>Gets the role labels in the order they were given, keyed by role.</summary>
		public List<KeyValuePair<string, string>> Labels { get; } = new();

		/// <summary>Gets the sentences keyed by role.</summary>
		public Dictionary<string, string> Sentences { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gets the TMG language name for a culture name such as "en-us" or "fr-fr": the full name is
		/// tried first, then its language part; English when neither is known.
		/// </summary>
		public static string GetTmgLanguage(string? culture)
		{
			culture = (culture ?? string.Empty).Trim();
			if (_languages.TryGetValue(culture, out string? language))
				return language;
			int dash = culture.IndexOf('-');
			if (dash > 0 && _languages.TryGetValue(culture.Substring(0, dash), out language))
				return language;
			return "ENGLISH";
		}

		/// <summary>
		/// Reads the labels and sentences of <paramref name="language"/> (a TMG language name); a
		/// language with no text of its own falls back to English, then to the first language given.
		/// </summary>
		public static TmgSentences Parse(string? text, string language)
		{
			var result = new TmgSentences();
			text ??= string.Empty;

			var labels = _labels.Match(text);
			if (labels.Success)
			{
				foreach (var pair in Split(_roleLabel, labels.Groups["labels"].Value))
					result.Labels.Add(new KeyValuePair<string, string>(NormalizeRole(pair.Key), SelectLanguage(pair.Value, language).Trim()));
				text = text.Remove(labels.Index, labels.Length);
			}

			string sentences = SelectLanguage(text, language);
			if (!_role.IsMatch(sentences))
			{
				if (sentences.Trim().Length > 0)
					result.Sentences[kPrincipalRole] = sentences.Trim();
				return result;
			}
			foreach (var pair in Split(_role, sentences))
				result.Sentences[NormalizeRole(pair.Key)] = _condition.Replace(pair.Value, string.Empty).Trim();
			return result;
		}

		/// <summary>
		/// Writes a numeric role ID with five digits, as TMG does ("3" and "00003" are one role).
		/// </summary>
		public static string NormalizeRole(string role)
		{
			role = role.Trim();
			return int.TryParse(role, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int number)
				? number.ToString("D5", System.Globalization.CultureInfo.InvariantCulture)
				: role;
		}

		/// <summary>
		/// Gets the text of one language from text marked with [L=language] codes; text with no
		/// codes is the same in every language.
		/// </summary>
		public static string SelectLanguage(string text, string language)
		{
			var parts = Split(_language, text);
			if (parts.Count == 0)
				return text;
			foreach (string wanted in new[] { language, "ENGLISH" })
			{
				var part = parts.FirstOrDefault(p => p.Key.Equals(wanted, StringComparison.OrdinalIgnoreCase));
				if (part.Key != null)
					return part.Value;
			}
			return parts[0].Value;
		}

		/// <summary>
		/// Splits text at each match of <paramref name="code"/> into the code's value and the text
		/// up to the next code. Text before the first code is dropped.
		/// </summary>
		private static List<KeyValuePair<string, string>> Split(Regex code, string text)
		{
			var result = new List<KeyValuePair<string, string>>();
			var matches = code.Matches(text);
			for (int i = 0; i < matches.Count; i++)
			{
				int start = matches[i].Index + matches[i].Length;
				int end = i + 1 < matches.Count ? matches[i + 1].Index : text.Length;
				result.Add(new KeyValuePair<string, string>(matches[i].Groups[1].Value, text.Substring(start, end - start)));
			}
			return result;
		}
	}
