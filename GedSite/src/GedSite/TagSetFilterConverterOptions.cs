/*
 * Reads tag filter settings from a tag set XML element, defaulting the type to all and both
 * primary and witnessed to both, and logs each value. The bmdb-only type forces primary-only and
 * principal-only and stops names being accepted, and witness-only also stops names.
 */
using System.Reflection;
using System.Xml;
using CalnoVia.Utility;
using CalnoVia.Properties;
using CalnoVia.Xml;
using CalnoVia.Text;
using CalnoVia.Genealogy;

namespace GedSite;

internal class TagSetFilterConverterOptions
{
	public TagSetFilterConverterOptions(XmlElement tagSet)
	{
		AcceptEvents = true;
		AcceptNames = true;

		// Settings are compared with string Equals, which is ordinal, so values must match the
		// literals exactly, including case.
		TagFilterType = PropertyFile.GetXmlValue(tagSet, "p[@k='item.tag-filter-type']", true);
		if (TagFilterType.IsNullOrEmpty())
		{
			TagFilterType = "all";
		}

		log.Info("  TagFilterType is " + TagFilterType);
		if (TagFilterType.Equals("bmdb-only"))
		{
			log.Info($"  {nameof(AcceptNames)} set to {AcceptNames} ({nameof(TagFilterType)} is {TagFilterType})");
			AcceptNames = false;
		}

		Primary = PropertyFile.GetXmlValue(tagSet, "p[@k='item.tag-filter-primary']", true);
		if (Primary.IsNullOrEmpty())
		{
			Primary = "both";
		}

		log.Info("  Primary is " + Primary);
		if (TagFilterType.Equals("bmdb-only"))
		{
			Primary = "primary-only";
			log.Info($"  Primary set to {Primary} ({nameof(TagFilterType)} is {TagFilterType})");
		}

		Witnessed = PropertyFile.GetXmlValue(tagSet, "p[@k='item.tag-filter-witnessed']", true);
		if (Witnessed.IsNullOrEmpty())
		{
			Witnessed = "both";
		}
		log.Info("  Witnessed is " + Witnessed);
		if (TagFilterType.Equals("bmdb-only"))
		{
			Witnessed = "principal-only";
			log.Info($"  {nameof(Witnessed)} set to {Witnessed} ({nameof(TagFilterType)} is {TagFilterType})");
		}

		if (Witnessed.Equals("witness-only"))
		{
			AcceptNames = false;
			log.Info($"  {nameof(AcceptNames)} set to {AcceptNames} ({nameof(Witnessed)} is {Witnessed})");
		}

		// TagList keeps the whole element rather than a string value.
		TagList = tagSet.SelectSingleElement("p[@k='item.tag-filter-tag-list']")!;
	}

	public bool AcceptEvents { get; }
	public bool AcceptNames { get; }
	/// <summary>
	/// EventsOnly is not set here; only code in this assembly can change it.
	/// </summary>
	public bool EventsOnly { get; internal set; }
	public string Primary { get; }
	public string TagFilterType { get; }
	public XmlElement TagList { get; }
	public string Witnessed { get; }

	private static readonly ILogger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!);
}
