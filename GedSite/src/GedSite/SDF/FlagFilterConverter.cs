using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.SDF
{
	internal sealed class FlagFilterConverter
	{
		/// <summary>
		/// Indexed by the gender bit mask built in AddFilter: 1 male, 2 female, 4 unknown. Index 0
		/// is empty.
		/// </summary>
		private static readonly String[] _genderKeys = GetGenderKeys();

		public static void AddFilter(XmlElement ssElement, XmlElement gsParent)
		{
			String ssValue = ssElement.GetChildValue("flag-label", "");
			String ssValues = ssElement.GetChildValue("flag-values", "");
			String ssInclude = ssElement.GetChildValue("flag-include", "");
			AddFilter(gsParent, ssValue, ssInclude, ssValues);
		}

		public static void AddFilter(XmlElement gsParent, String label, String op, String values)
		{
			// An empty label, mode or value string adds no filter.
			if (String.IsNullOrEmpty(label) || String.IsNullOrEmpty(op) || String.IsNullOrEmpty(values))
			{
				return;
			}

			XmlDocument doc = gsParent.OwnerDocument;
			if (label.EqualsIgnoreCase("SEX"))
			{
				Int32 gender = 0;
				// Values are scanned for characters rather than parsed. For example, "MF" gives
				// mask 3, which selects "female-or-male".
				if (values.IndexOf("M", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					gender |= 1;
				}
				if (values.IndexOf("F", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					gender |= 2;
				}
				if (values.IndexOf('?') >= 0)
				{
					gender |= 4;
				}
				// A mask of 7, with M, F and ? all present, falls past the seven keys, so no
				// gender criteria is added.
				if ((gender > 0) && (gender < _genderKeys.Length))
				{
					gsParent.AppendChild(new PropertyElement(doc, "criteria-tree",
						new PropertyElement(doc, "criteria-person-gender",
							new PropertyElement(doc, "criteria.gender", _genderKeys[gender]))));
				}
			}
			else if (label.EqualsIgnoreCase("LIVING"))
			{
				Int32 living = 0;
				// Y and ? both set bit 1 (living), while only an uppercase N sets bit 2 (dead).
				if (values.IndexOf("Y", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					living |= 1;
				}
				if (values.IndexOf("?", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					living |= 1;
				}
				if (values.IndexOf('N') >= 0)
				{
					living |= 2;
				}
				// Only a one-sided selection produces a criteria: "Y" gives living and "N" gives
				// dead, but "YN" gives 3 and adds nothing.
				if (living == 1 || living == 2)
				{
					gsParent.AppendChild(new PropertyElement(doc, "criteria-tree",
						new PropertyElement(doc, living == 1 ? "criteria-person-living" : "criteria-person-dead")));
				}
			}
			else if (label.EqualsIgnoreCase("<none>"))
			{
				// Skip unsupported filter
			}
			else
			{
				String operatorString;
				String valuesFormatted;
				String comparand;
				// An include mode of "1" or "Include" keeps the positive operator, and anything
				// else negates it. For label X, mode "Include" and values "AB", the comparand is
				// "[AB]" and the title "X Matches [AB]".
				if (values.Length == 1)
				{
					comparand = values;
					operatorString = (op.Equals("1") || op.Equals("Include")) ? "equals" : "not-equals";
					valuesFormatted = label + (operatorString.Equals("equals") ? " Equals " : " Does not equal ") + comparand;
				}
				else
				{
					comparand = "[" + values + "]";
					operatorString = (op.Equals("1") || op.Equals("Include")) ? "matches" : "not-matches";
					valuesFormatted = label + (operatorString.Equals("matches") ? " Matches " : " Does not match ") + comparand;
				}

				gsParent.AppendChild(new PropertyElement(doc, "criteria-tree",
					new PropertyElement(doc, "criteria-person-attribute",
						new PropertyElement(doc, "item.title", valuesFormatted),
						new PropertyElement(doc, "criteria.attribute-name", label),
						new PropertyElement(doc, "criteria-person-attribute.operator", operatorString),
						new PropertyElement(doc, "criteria-person-attribute.comparand", comparand))));
			}
		}

		/// <summary>
		/// The order must match the bit mask used in AddFilter, e.g. index 5 = male (1) + unknown
		/// (4).
		/// </summary>
		private static String[] GetGenderKeys()
		{
			return new[] { String.Empty, "male", "female", "female-or-male", "unknown", "male-or-unknown", "female-or-unknown" };
		}
	}
}
