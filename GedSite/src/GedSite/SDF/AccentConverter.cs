/*
 * Copies accent settings from a source chart element onto a target element. It first adds an
 * optional accent-legend position. Then, when an accent-flag attribute name is present, it adds an
 * accent-items-list with one accent-item per usable source accent entry. Each item carries a
 * person-attribute criteria that tests whether the flag attribute matches the bracketed value set.
 * The box chart converters call it after building their own properties.
 */
using System.Xml;
using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite.SDF
{
	internal sealed class AccentConverter
	{
		public static void AddAccents(XmlElement ssElement, XmlElement gsElement)
		{
			XmlDocument doc = gsElement.OwnerDocument;

			XmlElement gsAccentList;
			String ssValue = ssElement.GetChildValue("accent-position", "");
			// The colon-separated list pairs source display names with keys, so "Top, Bottom"
			// becomes "top-bottom". The legend property is only added when the result is
			// non-empty.
			ssValue = PropertyMaps.TransformEnum(ssValue, "None:none:Top:top:Top, Bottom:top-bottom:Bottom:bottom", "");
			if (!String.IsNullOrEmpty(ssValue))
			{
				gsElement.AppendChild(new PropertyElement(doc, "chart.accent-legend", ssValue));
			}

			ssValue = ssElement.GetChildValue("accent-flag", "");
			// Without a flag attribute name no criteria can be built, so the whole list is
			// omitted, though the legend above may already have been added.
			if (String.IsNullOrEmpty(ssValue))
			{
				return;
			}
			gsAccentList = new PropertyElement(doc, "accent-items-list").Element;

			XmlNodeList ssAccentNodes = ssElement.GetNodeList("accent");
			// Numbers come from each node's position plus one, so skipped entries leave gaps: if
			// the second of three accents lacks a name, the items are numbered 1 and 3.
			for (Int32 index = 0; index < ssAccentNodes.Count; index++)
			{
				XmlElement accentElement = ssAccentNodes[index] as XmlElement;
				if (accentElement != null)
				{
					String accenValue = accentElement.GetChildValue("v", "");
					String accentName = accentElement.GetChildValue("n", "");
					if (!String.IsNullOrEmpty(accentName) && !String.IsNullOrEmpty(accenValue))
					{
						// With flag attribute X and value "AB", the comparand becomes "[AB]" and
						// the title "X matches [AB]".
						accenValue = "[" + accenValue + "]";
						String filterValue = ssValue + " matches " + accenValue;
						gsAccentList.AppendChild(new PropertyElement(doc, "accent-item",
							new PropertyElement(doc, "item.title", accentName),
							new PropertyElement(doc, "accent-item.number", (index + 1).ToString()),
							new PropertyElement(doc, "criteria-tree",
								new PropertyElement(doc, "criteria-person-attribute",
									new PropertyElement(doc, "item.title", filterValue),
									new PropertyElement(doc, "criteria.attribute-name", ssValue),
									new PropertyElement(doc, "criteria-person-attribute.operator", "matches"),
									new PropertyElement(doc, "criteria-person-attribute.comparand", accenValue)))));
					}
				}
			}

			// The list is appended even when no accent entry qualified, leaving it empty.
			gsElement.AppendChild(gsAccentList);
		}
	}
}
