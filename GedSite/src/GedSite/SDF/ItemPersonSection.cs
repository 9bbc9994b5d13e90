/*
 * Converts one source person-page section into a GedSite person-entry item, choosing the
 * conversion from the subtype code fixed at construction. Convert reads the enabled flag once and
 * dispatches to one builder per code. Each builder reads only the children it needs and returns a
 * new element without appending it anywhere. Codes with no builder, and flag events, produce an
 * 'ignore' element whose text says why. Only the literal-text builder uses the shared
 * SdfConverter.
 */
using System;
using System.Xml;

using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.Xml;

namespace GedSite.SDF
{
  /// <summary>
  /// Converts a user item in the SimpleFolio file to a GedSite item.
  /// </summary>
  internal sealed class ItemPersonSection
    : IUserItemConverter
	{
    private readonly SdfConverter _sdfConverter;
    /// <summary>
    /// The subtype code given by the caller alone decides which builder Convert uses for every
    /// element passed to this instance.
    /// </summary>
    private readonly string _ssSubType;

    public ItemPersonSection(SdfConverter sdfConverter, string ssSubType)
    {
      _sdfConverter = sdfConverter;
      _ssSubType = ssSubType;
    }

    public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
    {
      XmlDocument gsDoc = pc.File.DocumentElement.OwnerDocument;

      // The enabled flag is read before dispatch, although the flag-event and subject-name
      // builders do not use it.
      var ssEnabled = ssElement.GetChildValue("enabled");

      switch (_ssSubType) {
        case "clr":
          return ConvertClear(gsDoc, ssElement, ssEnabled);
        case "cm":
          return ConvertChartMembership(gsDoc, ssEnabled);
        case "cs":
          return ConvertCitationList(gsDoc, ssEnabled);
        case "dp":
          return ConvertPedigreeLink(gsDoc, ssElement, ssEnabled);
        case "fex":
          return ConvertFamilyExplorer(gsDoc, ssElement, ssEnabled);
        case "fl":
          return ConvertFlagEvents(gsDoc);
        case "fs":
          return ConvertFamilySections(gsDoc, ssElement, ssEnabled);
        case "im":
          return ConvertIndexMembership(gsDoc, ssEnabled);
        case "le":
          return ConvertLastEdited(gsDoc, ssEnabled);
        case "lit":
          return ConvertLiteral(gsDoc, ssElement, ssEnabled);
        case "ls":
          return ConvertSummary(gsDoc, ssElement, ssEnabled);
        case "pe":
          return ConvertPersonExhibits(gsDoc, ssEnabled);
        case "ps":
          return ConvertParentSection(gsDoc, ssEnabled);
        case "rf":
          return ConvertReferenceField(gsDoc, ssEnabled);
        case "rl":
          return ConvertRelationships(gsDoc, ssElement, ssEnabled);
        case "sn":
          return ConvertSubjectName(gsDoc);
        default:
          // Unknown codes do not throw; the code is echoed into the ignore element's text, so 'xx'
          // gives "No converter for 'xx'".
          var gsIgnore = gsDoc.CreateElement("ignore");
          gsIgnore.AppendChild(gsDoc.CreateTextNode("No converter for '" + _ssSubType + "'"));
          return gsIgnore;
      }
    }

    /// <summary>
    /// Chart membership and list membership share pe-item-person-references. They differ only in
    /// the title and in which of chart or list is set to '1'; link stays '0' in both.
    /// </summary>
    private static XmlElement ConvertChartMembership(XmlDocument owner, string enabled)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-person-references", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "item.title", "Chart Membership"),
          new PropertyElement(owner, "pe-item-person-references.chart", "1"),
          new PropertyElement(owner, "pe-item-person-references.link", "0"),
          new PropertyElement(owner, "pe-item-person-references.list", "0"),
        }).Element;
      return gsItem;
    }

    /// <summary>
    /// Only the enabled flag is carried; the citation list has no other settings here.
    /// </summary>
    private static XmlElement ConvertCitationList(XmlDocument owner, string enabled)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-citation-list", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertClear(XmlDocument owner, XmlElement ssElement, string enabled)
    {
      var ssClear = ssElement.GetChildValue("clear");
      // Clear labels Both, Left, Right and None map to their lowercase keys, with an empty string
      // passed as the fallback argument.
      ssClear = PropertyMaps.TransformEnum(ssClear,
        "Both" + ":" + "both" + ":" +
        "Left" + ":" + "left" + ":" +
        "Right" + ":" + "right" + ":" +
        "None" + ":" + "none",
        "");

      var gsItem =
        new PropertyElement(owner, "pe-item-clear", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "item.clear", ssClear),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertFamilyExplorer(XmlDocument owner, XmlElement ssElement, string enabled)
    {
      // ssFexFormat is None, Icon, Text, Icon and Text
      var ssFexFormat = ssElement.GetChildValue("fex-format");
      // An empty format is replaced by 'Icon' before mapping, so it yields the 'icon' key.
      // ConvertPedigreeLink differs by defaulting after mapping.
      if (ssFexFormat.IsNullOrEmpty())
      {
        ssFexFormat = "Icon";
      }

      ssFexFormat = PropertyMaps.TransformEnum(ssFexFormat,
        "Icon" + ":" + "icon" + ":" +
        "Text" + ":" + "text" + ":" +
        "Icon and Text" + ":" + "icon-and-text",
        "");

      var gsItem =
        new PropertyElement(owner, "pe-item-family-explorer", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "pe-item-family-explorer.format", ssFexFormat),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertFamilySections(XmlDocument owner, XmlElement ssElement, string enabled)
    {
      // spouses: All Spouses, Spouses with Children
      var ssSpouses = ssElement.GetChildValue("spouses");
      ssSpouses = PropertyMaps.TransformEnum(ssSpouses,
        "All Spouses" + ":" + "all-spouses" + ":" +
        "Spouses with Children" + ":" + "spouses-with-children",
        "");

      // heading-format: Family N, Children of ...
      var ssHeadingFormat = ssElement.GetChildValue("heading-format");
      // Colons are stripped from the source value before it is compared against the colon-free
      // labels 'Family N ...' and 'Children of ...'.
      ssHeadingFormat = PropertyMaps.TransformEnum(ssHeadingFormat.Replace(":", ""),
        "Family N ..." + ":" + "family-n" + ":" +
        "Children of ..." + ":" + "children-of",
        "");

      // use-heading-sentence: 0, 1
      var ssUseHeadingSentence = ssElement.GetChildValue("use-heading-sentence");
      // A use-heading-sentence value of exactly '1' overrides the mapped heading format with
      // 'sentence'. The sentence text is converted and stored either way.
      if (ssUseHeadingSentence.Equals("1")) {
        ssHeadingFormat = "sentence";
      }

      var ssSentence = ssElement.GetChildValue("sentence");
      ssSentence = AdjustHeadingSentence(ssSentence);

      var ssNoteEvent = ssElement.GetChildValue("note-event");
      ssNoteEvent = GetNoteEventKey(ssNoteEvent);

      // marriage-tags: Never, Every N generations
      var ssMarriageTags = ssElement.GetChildValue("marriage-tags");
      // Any value other than Never, compared ignoring case, is only logged as a warning; no
      // property carries it.
      if (!ssMarriageTags.EqualsIgnoreCase("Never")) {
        SdfConverter.Log.Warn("GedSite does not implement 'Repeat Marriage Tags: " + ssMarriageTags + "'");
      }


      var gsItem =
        new PropertyElement(owner, "pe-item-family-sections", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "pe-item-family-sections.spouses", ssSpouses),
          new PropertyElement(owner, "pe-item-family-sections.heading-option", ssHeadingFormat),
          new PropertyElement(owner, "pe-item-family-sections.heading-sentence", ssSentence),
          new PropertyElement(owner, "pe-item-family-sections.fsn-event", ssNoteEvent),
        }).Element;
      return gsItem;
    }

    /// <summary>
    /// Maps the source note-event name to a tag key. 'Ignore' in any letter case gives 'none', and
    /// every other name goes through GenTagType.GetKeyFromName.
    /// </summary>
    private static string GetNoteEventKey(string noteEvent)
    {
      if (noteEvent.EqualsIgnoreCase("Ignore")) {
        return "none";
      }

      return GenTagType.GetKeyFromName(noteEvent);
    }

    /// <summary>
    /// Rewrites a heading sentence in two steps. LopViTemplateConverter converts old tag forms
    /// first, and the regex then works on that output, reordering the three semicolon-separated
    /// branches of a CHILDREN block. For '[CHILDREN:]A;B;C[:CHILDREN]' the result is
    /// '&lt;[R:Child:2+]C|[R:Child:+]B|A&gt;', so the third branch becomes the 2+ case and the
    /// first branch the fallback.
    /// </summary>
    private static string AdjustHeadingSentence(string sentence)
    {
      // Change old tag form to new temp form
      sentence = LopViTemplateConverter.ConvertTemplate(sentence);

      // Old condition '[CHILDREN:][S:Child:2+][$;Child [N:Child]|Children|Children];[S:Child:1][$;Child [N:Child] and [N:S:Child]];[S:Child:1+][$;Child [N:Child], [n:S:Child], and [N:S:Child]][:CHILDREN]'
      // New condition '<[R:Child:2+]$3|[R:Child:+]$2|$1>'
      var childrenConditionsRegex = new System.Text.RegularExpressions.Regex(@"\[CHILDREN:\]([^;]+);([^;]+);([^;]+)\[:CHILDREN\]");
      // Replace rewrites every non-overlapping match, and text outside a CHILDREN block is kept
      // unchanged.
      sentence = childrenConditionsRegex.Replace(sentence, "<[R:Child:2+]$3|[R:Child:+]$2|$1>");

      return sentence;
    }

    /// <summary>
    /// No GedSite item is produced for flag events; the caller receives an ignore element carrying
    /// the explanation instead.
    /// </summary>
    private static XmlElement ConvertFlagEvents(XmlDocument owner)
    {
      var gsItem = owner.CreateElement("ignore");
      gsItem.AppendChild(owner.CreateTextNode("GedSite does not support Flag Events"));
      return gsItem;
    }

    private static XmlElement ConvertIndexMembership(XmlDocument owner, string enabled)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-person-references", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "item.title", "List Membership"),
          new PropertyElement(owner, "pe-item-person-references.chart", "0"),
          new PropertyElement(owner, "pe-item-person-references.link", "0"),
          new PropertyElement(owner, "pe-item-person-references.list", "1"),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertLastEdited(XmlDocument owner, string enabled)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-last-edited", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
        }).Element;
      return gsItem;
    }

    /// <summary>
    /// This is the only builder that needs instance state, because the text child goes through the
    /// shared SdfConverter text conversion.
    /// </summary>
    private XmlElement ConvertLiteral(XmlDocument owner, XmlElement ssElement, string enabled)
    {
      var ssTitle = ssElement.GetChildValue("title");

      var ssText = ssElement.GetChildValue("text");
      ssText = _sdfConverter.ConvertText(ssText);

      var gsItem =
        new PropertyElement(owner, "pe-item-text", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "item.title", ssTitle),
          new PropertyElement(owner, "item.text", ssText),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertParentSection(XmlDocument owner, string enabled)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-parent-section", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertPedigreeLink(XmlDocument owner, XmlElement ssElement, string enabled)
    {
      // ssFexFormat is icon, text, icon-and-text
      var ssFexFormat = ssElement.GetChildValue("fex-format");
      ssFexFormat = PropertyMaps.TransformEnum(ssFexFormat,
        "Icon" + ":" + "icon" + ":" +
        "Text" + ":" + "text" + ":" +
        "Icon and Text" + ":" + "icon-and-text",
        "");

      // Defaulting happens after mapping, so any empty mapped result, not only an absent value,
      // becomes 'icon-and-text'.
      if (ssFexFormat.IsNullOrEmpty())
      {
        ssFexFormat = "icon-and-text";
      }

      // The item is always written as a button with the fixed title 'Pedigree Link'.
      var gsItem =
        new PropertyElement(owner, "pe-item-dyn-ped", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "item.title", "Pedigree Link"),
          new PropertyElement(owner, "pe-item-dyn-ped.output-type", "button"),
          new PropertyElement(owner, "pe-item-dyn-ped.button-format", ssFexFormat),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertPersonExhibits(XmlDocument owner, string enabled)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-person-exhibits", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "item.title", "Person Exhibits"),
        }).Element;
      return gsItem;
    }

    /// <summary>
    /// A reference field becomes a generic attribute item named 'Reference' with the label
    /// 'Reference Field'.
    /// </summary>
    private static XmlElement ConvertReferenceField(XmlDocument owner, string enabled)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-attribute", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "pe-item-attribute.name", "Reference"),
          new PropertyElement(owner, "pe-item-attribute.label", "Reference Field"),
        }).Element;
      return gsItem;
    }

    private static XmlElement ConvertRelationships(XmlDocument owner, XmlElement ssElement, string enabled)
    {
      var ssTitle = ssElement.GetChildValue("title");

      var gsItemPeople = new PropertyElement(owner, "item-people", Array.Empty<PropertyElement>());
      var gsItem =
        new PropertyElement(owner, "pe-item-relationships", new PropertyElement[] {
          new PropertyElement(owner, "item.title", ssTitle),
          new PropertyElement(owner, "item.enabled", enabled),
          gsItemPeople
        }).Element;

      // IDs are separated by ';', and each becomes an item-person whose title and id are both the
      // raw id, so 'I1;I2' gives two people. An empty value still splits into one empty id, which
      // produces one person.
      var personIds = ssElement.GetChildValue("subject-ids").Split(';');
      for (int i = 0; i < personIds.Length; ++i)
      {
        gsItemPeople.Element.AppendChild(
          new PropertyElement(owner, "item-person", new PropertyElement[] {
            new PropertyElement(owner, "item.title", personIds[i]),
            new PropertyElement(owner, "item.id", personIds[i]),
          }));
      }
      return gsItem;
    }

    /// <summary>
    /// No properties are written, so neither the enabled flag nor a title appears on this item.
    /// </summary>
    private static XmlElement ConvertSubjectName(XmlDocument owner)
    {
      var gsItem =
        new PropertyElement(owner, "pe-item-subject-name", Array.Empty<PropertyElement>()).Element;

      return gsItem;
    }

    private static XmlElement ConvertSummary(XmlDocument owner, XmlElement ssElement, string enabled)
    {
      // The gender and ID display flags are copied unchanged.
      var ssShowGender = ssElement.GetChildValue("show-gender");
      var ssShowId = ssElement.GetChildValue("show-id");

      var gsItem =
        new PropertyElement(owner, "pe-item-summary", new PropertyElement[] {
          new PropertyElement(owner, "item.enabled", enabled),
          new PropertyElement(owner, "pe-item-summary.gender", ssShowGender),
          new PropertyElement(owner, "pe-item-summary.id", ssShowId),
        }).Element;
      return gsItem;
    }
	}
}
