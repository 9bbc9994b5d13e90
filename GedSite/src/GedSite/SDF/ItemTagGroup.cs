/*
 * Converts a tag group item into one of six tag-set property elements, chosen by its group type,
 * and then appends the properties every tag set shares. Convert maps the group-type display name
 * to an element name and dispatches to a per-type builder. An unknown type returns an ignore
 * element that carries a message. Four of the builders also add alignment, clear and CSS class
 * through AddPanelOptions. After the type-specific part, Convert adds the title, enabled,
 * show-title and sort order, then the tag count limits and exclusions, then the flag filter, and
 * last the tag-set filter criteria. A small holder for an icon file path with prefix and suffix
 * text is declared alongside.
 */
using System;
using System.Xml;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;
using CalnoVia.Xml;
using CalnoVia.Text;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Html;
using CalnoVia.Utility;
namespace GedSite.SDF {
	internal sealed class ItemTagGroup: IUserItemConverter {
		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement) {

			// The owner document is taken from gsParent here, whereas the other item converters
			// take it from pc.File.
			XmlDocument owner = gsParent.OwnerDocument;

			string tagGrpTitle = ssElement.GetChildValue ("title", "");

			string tagGrpType = ssElement.GetChildValue ("group-type", "");
			// A missing or empty group type is treated as Body, so such items become
			// pe-item-tag-set-body.
			if (tagGrpType.IsNullOrEmpty ()) {
				tagGrpType = "Body";
			}
			// itemVal serves both as the switch key and as the root name passed to
			// ConvertTagSetFilterProperties; a type outside the map gets the empty fallback and
			// reaches the default branch.
			string itemVal = PropertyMaps.TransformEnum(tagGrpType, "Block Panel:pe-item-tag-set-blocks:Body:pe-item-tag-set-body:List Panel:pe-item-tag-set-list:Narrative Panel:pe-item-tag-set-narrative:No Output:pe-item-tag-set-no-output:Table Panel:pe-item-tag-set-table", "");

			log.Info($"Converting {tagGrpType} Tag Group '{tagGrpTitle}'");

			XmlElement tagGrpElement;
			switch (itemVal) {
			case "pe-item-tag-set-blocks": tagGrpElement = ConvertTagGrpBlocks(owner, ssElement); break;
			case "pe-item-tag-set-body": tagGrpElement = ConvertTagGrpBody(owner, ssElement); break;
			case "pe-item-tag-set-list": tagGrpElement = ConvertTagGrpList(owner, ssElement); break;
			case "pe-item-tag-set-narrative": tagGrpElement = ConvertTagGrpNarrative(owner, ssElement); break;
			case "pe-item-tag-set-no-output": tagGrpElement = ConvertTagGrpNoOutput(owner); break;
			case "pe-item-tag-set-table": tagGrpElement = ConvertTagGrpTable(pc, owner, ssElement); break;
			default:
				// This branch returns before any shared properties are added, so the ignore
				// element holds only the message text.
				XmlElement no_converter = owner.CreateElement ("ignore");
				no_converter.AppendChild (owner.CreateTextNode ($"No converter for {tagGrpTitle} Tag Group '{tagGrpType}'"));
				return no_converter;
			}

			// The shared properties are appended after the type-specific children the builder
			// already created.
			tagGrpElement.AppendChild (new PropertyElement (owner, "item.title", tagGrpTitle));
			string enabled = ssElement.GetChildValue ("enabled", "");
			tagGrpElement.AppendChild (new PropertyElement (owner, "item.enabled", enabled));
			// show-title defaults to 0 when missing; sort defaults to by-date, and a sort value
			// that is not in the map also becomes by-date.
			string showTitle = ssElement.GetChildValue ("show-title", "0");
			tagGrpElement.AppendChild (new PropertyElement (owner, "item.show-title", showTitle));
			string sortOrder = ssElement.GetChildValue ("sort", "by-date");
			sortOrder = PropertyMaps.TransformEnum(sortOrder, "By Date:by-date:By Tag Group and Date:by-tag-group-and-date", "by-date");
			tagGrpElement.AppendChild (new PropertyElement (owner, "item.tag-set-sort", sortOrder));

			AddTagHandlingOptions(owner, ssElement, tagGrpElement);

			FlagFilterConverter.AddFilter (ssElement, tagGrpElement);

			// The filter settings are first built as a separate element named after the tag-set
			// type and turned into a criteria string. AddXmlItemsToParent then adds that string's
			// items to the tag-set element.
			string tagSetProperties = TagSetFilterConverter.ConvertTagSetFilterCriteria(new TagSetFilterConverterOptions(ConvertTagSetFilterProperties(owner, ssElement, itemVal)));

			PropertyFile.AddXmlItemsToParent (tagGrpElement, tagSetProperties);
			
			return tagGrpElement;
		}

		/// <summary>
		/// Missing or unmapped values fall back to inline for alignment and none for clear, whereas
		/// the slideshow converter's clear falls back to empty; the CSS class is copied as is.
		/// </summary>
		private static void AddPanelOptions(XmlDocument owner, XmlElement ssElement, XmlElement gsElement) {
			string alignment = ssElement.GetChildValue ("alignment", "");
			alignment = PropertyMaps.TransformEnum(alignment, "Inline:inline:Left:left:Center:center:Right:right", "inline");
			gsElement.AppendChild (new PropertyElement (owner, "item.align-inline", alignment));
			string clear = ssElement.GetChildValue ("clear", "");
			clear = PropertyMaps.TransformEnum(clear, "Both:both:Left:left:Right:right:None:none", "none");
			gsElement.AppendChild (new PropertyElement (owner, "item.clear", clear));
			string cssClass = ssElement.GetChildValue ("class", "");
			gsElement.AppendChild (new PropertyElement (owner, "item.css-class", cssClass));
		}

		/// <summary>
		/// Each limit uses min-tags or max-tags and turns to min-events or max-events only when the
		/// first is empty; if both are empty, an empty property is written. The two exclude flags
		/// default to 0.
		/// </summary>
		private static void AddTagHandlingOptions(XmlDocument owner, XmlElement ssElement, XmlElement gsElement) {
			var min = ssElement.GetChildValue ("min-tags", "");
			if (min.IsNullOrEmpty ())
				min = ssElement.GetChildValue ("min-events", "");
			gsElement.AppendChild (new PropertyElement (owner, "item.tag-filter-min-tags", min));
			var max = ssElement.GetChildValue ("max-tags", "");
			if (max.IsNullOrEmpty ())
				max = ssElement.GetChildValue ("max-events", "");
			gsElement.AppendChild (new PropertyElement (owner, "item.tag-filter-max-tags", max));
			var body = ssElement.GetChildValue ("exclude-body", "0");
			gsElement.AppendChild (new PropertyElement (owner, "item.tag-filter-exclude-body", body));
			var panel = ssElement.GetChildValue ("exclude-panel", "0");
			gsElement.AppendChild (new PropertyElement (owner, "item.tag-filter-exclude-panel", panel));
		}

		/// <summary>
		/// spread-by maps None, Date and Decade to none, by-date and by-decade; anything else,
		/// including empty, becomes by-date. The three heading and content fields are rewritten as
		/// templates, and the size and flag fields are copied.
		/// </summary>
		private static XmlElement ConvertTagGrpBlocks(XmlDocument owner, XmlElement ssElement) {
			string spreadBy = ssElement.GetChildValue("spread-by", "");
			spreadBy = PropertyMaps.TransformEnum(spreadBy, "None:none:Date:by-date:Decade:by-decade", "by-date");

			string cellHead = ssElement.GetChildValue ("cell-heading", "");
			cellHead = ConvertTemplate(cellHead);
			string emptyHead = ssElement.GetChildValue ("empty-cell-heading", "");
			emptyHead = ConvertTemplate(emptyHead);
			string content1 = ssElement.GetChildValue ("content1", "");
			content1 = ConvertTemplate(content1);

			string minWidth = ssElement.GetChildValue ("min-cell-width", "");
			string maxWidth = ssElement.GetChildValue ("max-cell-width", "");
			string minHeight = ssElement.GetChildValue ("min-cell-height", "");
			string maxHeight = ssElement.GetChildValue ("max-cell-height", "");
			string addBirthDeath = ssElement.GetChildValue ("add-birth-death", "");
			string showCitations = ssElement.GetChildValue ("show-citations", "");
			string showExhibits = ssElement.GetChildValue ("show-exhibits", "");
			string removeWhitespace = ssElement.GetChildValue ("remove-white-space", "");

			XmlElement ge = new PropertyElement (owner, "pe-item-tag-set-blocks",
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.group-by", spreadBy),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.cell-heading", cellHead),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.cell-heading-empty", emptyHead),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.cell-content", content1),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.cell-width-min", minWidth),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.cell-width-max", maxWidth),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.cell-height-min", minHeight),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.cell-height-max", maxHeight),
				new PropertyElement (owner, "item.add-primary-birth-death", addBirthDeath),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.show-citations", showCitations),
				new PropertyElement (owner, "pe-item-tag-set-blocks-main.show-exhibits", showExhibits),
				new PropertyElement(owner, "item.remove-leading-whitespace", removeWhitespace)
			).Element;

			AddPanelOptions (owner, ssElement, ge);

			return ge;
		}

		/// <summary>
		/// A null or empty template is returned unchanged without calling the template converter.
		/// </summary>
		private static string ConvertTemplate(string ssTemplate) {
			if (ssTemplate.IsNullOrEmpty ())
				return ssTemplate;
			
			return LopViTemplateConverter.ConvertTemplate (ssTemplate);
		}

		/// <summary>
		/// new-para defaults to 1 when missing; the body type gets no panel options.
		/// </summary>
		private static XmlElement ConvertTagGrpBody(XmlDocument owner, XmlElement ssElement) {
			string newPara = ssElement.GetChildValue ("new-para", "1");

			return new PropertyElement (owner, "pe-item-tag-set-body",
				new PropertyElement (owner, "item.new-paragraph", newPara)
			).Element;
		}

		/// <summary>
		/// A list panel uses only content1. The value None is replaced by Date, Place and Memo
		/// before mapping, so it becomes date place memo rather than the empty fallback. Combined
		/// names map to space-separated keys, e.g. Role and Label becomes role label.
		/// </summary>
		private static XmlElement ConvertTagGrpList(XmlDocument owner, XmlElement ssElement) {
			string itemVal = ssElement.GetChildValue ("content1", "");
			if (itemVal.Equals ("None"))
				itemVal = "Date, Place and Memo";
			itemVal = PropertyMaps.TransformEnum(itemVal, "Tag Label:label:Tag Abbreviation:label:Role:role:Witness Role:witness-role:Label and Role:label role:Role and Label:role label:Label and Witness Role:label witness-role:Witness Role and Label:witness-role label:Label or Role:label-or-role:Tag Abbreviation and Role:label role:Subject:subject:People:people:Other People:other-people:Principal:principal:Other Principal:other-principal:Date:date:Date and Place:date place:Date and Memo:date memo:Date, Place and Memo:date place memo:Year:year:Year and Place:year place:Year and Memo:year memo:Year, Place and Memo:year place memo:Place:place:Place and Memo:place memo:Memo:memo:Memo or Witness Memo:memo:Use sentence:sentence", "");

			// remove-leading-whitespace is always 1 here, whereas the blocks builder copies it
			// from the source.
			var gsElement = new PropertyElement (owner, "pe-item-tag-set-list", 
				new PropertyElement(owner, "panel.list-predefined-values", itemVal),
				new PropertyElement(owner, "item.remove-leading-whitespace", "1")

			).Element;

			AddPanelOptions (owner, ssElement, gsElement);
			return gsElement;
		}

		private static XmlElement ConvertTagGrpNarrative(XmlDocument owner, XmlElement ssElement) {
			string newPara = ssElement.GetChildValue ("new-para", "1");

			var gsElement = new PropertyElement (owner, "pe-item-tag-set-narrative",
				new PropertyElement (owner, "item.new-paragraph", newPara)
			).Element;

			AddPanelOptions (owner, ssElement, gsElement);
			return gsElement;
		}

		private static XmlElement ConvertTagGrpNoOutput(XmlDocument owner) {
			return 		new PropertyElement (owner, "pe-item-tag-set-no-output").Element;
		}

		/// <summary>
		/// Builds up to three columns from content1 to content3, skipping any whose content is
		/// None; None in content2 leaves two column elements. A column without its own heading gets
		/// the display name of its mapped key from the panel.column-predefined-values definition.
		/// Headings are shown only when at least one source heading was given, and those fallback
		/// names do not count toward that.
		/// </summary>
		private static XmlElement ConvertTagGrpTable(PropertiesContext pc, XmlDocument owner, XmlElement ssElement) {
			PropertyElement ccs = new PropertyElement (owner, "pe-item-tag-set-columns");

			int headingCount = 0;
			for (var c = 1; c < 4; ++c) {
				var itemVal = ssElement.GetChildValue ("content" + c.ToString(), "");
				if (itemVal.Equals ("None"))
					continue;
				itemVal = PropertyMaps.TransformEnum(itemVal, "Tag Label:label:Tag Abbreviation:label:Role:role:Witness Role:witness-role:Label and Role:label role:Role and Label:role label:Label and Witness Role:label witness-role:Witness Role and Label:witness-role label:Label or Role:label-or-role:Tag Abbreviation and Role:label role:Subject:subject:People:people:Other People:other-people:Principal:principal:Other Principal:other-principal:Date:date:Date and Place:date place:Date and Memo:date memo:Date, Place and Memo:date place memo:Year:year:Year and Place:year place:Year and Memo:year memo:Year, Place and Memo:year place memo:Place:place:Place and Memo:place memo:Memo:memo:Memo or Witness Memo:memo:Use sentence:sentence", "");

				string heading = ssElement.GetChildValue ("heading" + c.ToString (), "");
				if (heading.IsNullOrEmpty ()) {
					heading = GetEnumName(pc, "panel.column-predefined-values", itemVal);
				} else {
					headingCount++;
				}

				string cssClass = ssElement.GetChildValue ("class" + c.ToString (), "");

				CalnoVia.Properties.PropertyExtensions.AppendChild (ccs.Element, new PropertyElement (owner, "pe-item-tag-set-column", 
					new PropertyElement(owner, "panel.column-heading", heading),
					new PropertyElement(owner, "panel.column-predefined-values", itemVal),
					new PropertyElement(owner, "panel.column-class", cssClass)
				));
			}
			var tgtElement = new PropertyElement (owner, "pe-item-tag-set-table",
				new PropertyElement (owner, "panel.show-headings", 
					OtherExtensions.ZeroOrOne(headingCount > 0)), ccs
			).Element;
			AddPanelOptions (owner, ssElement, tgtElement);
			return tgtElement;
		}

		/// <summary>
		/// The tag-set type name becomes the root element name. The filter type, primary and
		/// witnessed settings fall back to all, both and both. The tag list gets one item per
		/// event-types/v child, with each tag name converted to a key through GenTagType. With no
		/// such children, the tag list element is empty.
		/// </summary>
		public static XmlElement ConvertTagSetFilterProperties(XmlDocument owner, XmlElement ssElement, string tagSetType) {
			XmlElement map = new PropertyElement (owner, tagSetType, 
				new PropertyElement (owner, "item.tag-filter-type",
					PropertyMaps.TransformEnum(ssElement.GetChildValue ("event-filter", ""), "All:all:BMDB Only:bmdb-only:Selected:selected", "all")),
				new PropertyElement (owner, "item.tag-filter-primary",
					PropertyMaps.TransformEnum(ssElement.GetChildValue ("primary", ""), "Both:both:Primary Only:primary-only:Not Primary:not-primary", "both")),
				new PropertyElement (owner, "item.tag-filter-witnessed",
					PropertyMaps.TransformEnum(ssElement.GetChildValue ("witnessed", ""), "Both:both:Witnessed Only:witness-only:Principal Only:principal-only", "both"))
			).Element;

			XmlElement tagList = new PropertyElement (owner, "item.tag-filter-tag-list").Element;

			XmlNodeList tags = ssElement.GetNodeList("event-types/v");
			for (int t = 0; t < tags.Count; ++t)
				tagList.AppendChild(new ItemElement(owner, GenTagType.GetKeyFromName(tags[t].InnerText)).Element);
			map.AppendChild (tagList);

			return map;
		}

		/// <summary>
		/// Returns the enum's display name for enumKey only when pc.Definitions holds the key and
		/// its definition is an enum definition; otherwise it returns an empty string.
		/// </summary>
		private static string GetEnumName(PropertiesContext pc, string key, string enumKey) {
			if (pc.Definitions.TryGetProperty (key, out PropertyDefinition pd)
					&& pd is PropertyDefinitionEnum pde) {
				return pde.GetEnumNameByKey (enumKey);
			}

			return string.Empty;
		}

		private static readonly ILogger log = LogManager.GetLogger (MethodBase.GetCurrentMethod ());
	}

	/// <summary>
	/// Holds a file path with prefix and suffix text, all set only by the constructor.
	/// </summary>
	internal sealed class NameIconInfo {
		public NameIconInfo(string filepath, string prefix, string suffix) {
			FilePath = filepath;
			Prefix = prefix;
			Suffix = suffix;
		}

		public string FilePath { get; }

		public string Prefix { get;}

		public string Suffix { get;}
	}
}
