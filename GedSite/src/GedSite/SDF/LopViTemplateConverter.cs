/*
 * Rewrites a source template into the target variable syntax in two passes: the halves of each
 * <a|b> pair are swapped, then each bracketed variable is replaced.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using GedSite.Variables;

namespace GedSite.SDF {
	internal sealed class LopViTemplateConverter {
		public static string ConvertTemplate(string ssTemplate) {
			// Swap the two parts of <...|...> so that the value comes first.
			ssTemplate = _swapRe.Replace (ssTemplate, "<$2|$1>");

			// Each [name] is first offered to TmgParser, and its result is rewrapped in brackets.
			// Failing that, the whole match is looked up in _variableMap, e.g. [D] becomes [D:NP].
			// Anything else stays as it is.
			return _variableRe.Replace (ssTemplate, (m) => {
				string gedsiteExpression;
				if (TmgParser.TryConvertVariable (m.Groups [1].Value, out gedsiteExpression))
					return "[" + gedsiteExpression + "]";

				if (_variableMap.TryGetValue (m.Value, out gedsiteExpression))
					return gedsiteExpression;

				return m.Value;
			});
		}


		/// <summary>
		/// Splits on the separator || and trims each part; empty parts are kept.
		/// </summary>
		public static string[] GetParts(string ssProperty) {
			return Array.ConvertAll(ssProperty.Split(new[] { "||" }, StringSplitOptions.None), p => p.Trim());
		}

		private static readonly Dictionary<string, string> _variableMap = new Dictionary<string, string> {
			{"[D]", "[D:NP]"},
			{"[Y]", "[Y:NP]"},
			{"[:SS-CS:]", "[+:, ]"}
		};

		private static readonly Regex _variableRe = new Regex(@"\[([^]]+)\]");
		private static readonly Regex _swapRe = new Regex(@"<([^|>]+)\|([^|>]+)>");
	}
}
