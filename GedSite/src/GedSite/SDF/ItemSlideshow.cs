/*
 * Converts a slideshow item from the source settings into an item-slideshow property element. Most
 * child values are copied as they are. The page section, clear and control-position values are
 * translated through colon-separated display-name:key lists. The slideshow class and thumbnail
 * position are lower-cased. The thumbnail column count is not read from the source but derived
 * from the thumbnail width and the list width.
 */
using System;
using System.Xml;
using CalnoVia.Xml;
using CalnoVia.Properties;
namespace GedSite.SDF {
	internal sealed class ItemSlideshow: IUserItemConverter {
		public ItemSlideshow(SdfConverter sdfConverter) {
			_sdfConverter = sdfConverter;
		}

		public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement) {

			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			string title = XmlExtensions.GetChildValue(ssElement, "title", "");
			String ssEnabled = ssElement.GetChildValue ("enabled", "");
			string showTitle = XmlExtensions.GetChildValue(ssElement, "show-title", "");
			string pageSection = XmlExtensions.GetChildValue(ssElement, "ps", "");
			// The map string lists display-name:key pairs in order, e.g. Sidebar maps to sidebar;
			// unlike TransformEnum below, this variant takes no fallback argument.
			pageSection = PropertyMaps.TransformEnumIndex(pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer");
			string subFolder = XmlExtensions.GetChildValue(ssElement, "folder", "");
			string mainWidth = XmlExtensions.GetChildValue(ssElement, "width", "");
			string mainHeight = XmlExtensions.GetChildValue(ssElement, "height", "");
			// Lower-cased before being stored as item.align, so a value such as Left becomes left.
			string mainClass = XmlExtensions.GetChildValue(ssElement, "slideshow-class", "").ToLower();
			string mainClear = XmlExtensions.GetChildValue(ssElement, "clear", "");
			mainClear = PropertyMaps.TransformEnum(mainClear, "Both:both:Left:left:Right:right:None:none", "");
			string showCaption = XmlExtensions.GetChildValue(ssElement, "show-caption", "");
			string captionHeight = XmlExtensions.GetChildValue(ssElement, "caption-height", "");
			string controlPos = XmlExtensions.GetChildValue(ssElement, "controls-position", "");
			// Pairs are split on colons, so the display name Top, Bottom may contain a comma and
			// still map to top-bottom; the third argument, empty here, is the fallback.
			controlPos = PropertyMaps.TransformEnum(controlPos, "None:none:Top:top:Top, Bottom:top-bottom:Bottom:bottom", "");
			string timePause = XmlExtensions.GetChildValue(ssElement, "pause", "");
			string autoStart = XmlExtensions.GetChildValue(ssElement, "auto-start", "");
			string timePerSlide = XmlExtensions.GetChildValue(ssElement, "timeout", "");
			string effect = XmlExtensions.GetChildValue(ssElement, "effect", "");
			string parameters = XmlExtensions.GetChildValue(ssElement, "parameters", "");
			string thumbPos = XmlExtensions.GetChildValue(ssElement, "thumbs-position", "").ToLower();
			string thumbWidth = XmlExtensions.GetChildValue(ssElement, "thumb-width", "");
			string thumbHeight = XmlExtensions.GetChildValue(ssElement, "thumb-height", "");

			string listWidth = XmlExtensions.GetChildValue(ssElement, "list-width", "");
			int thumbColumns = GetThumbColumns(thumbWidth, listWidth);

			return new PropertyElement(owner, "item-slideshow",
				new PropertyElement(owner, "item.title", title),
				new PropertyElement(owner, "item.enabled", ssEnabled),
				new PropertyElement(owner, "item.show-title", showTitle),
				new PropertyElement(owner, "item.page-section", pageSection),
				new PropertyElement(owner, "item.user-folder", subFolder),
				new PropertyElement(owner, "item-slideshow-main.width", mainWidth),
				new PropertyElement(owner, "item-slideshow-main.height", mainHeight),
				new PropertyElement(owner, "item.align", mainClass),
				new PropertyElement(owner, "item.clear", mainClear),
				new PropertyElement(owner, "item-slideshow-main.show-image-caption", showCaption),
				new PropertyElement(owner, "item-slideshow-main.caption-height", captionHeight),
				new PropertyElement(owner, "item-slideshow-main.control-location", controlPos),
				new PropertyElement(owner, "item-slideshow-main.pause-on-hover", timePause),
				new PropertyElement(owner, "item-slideshow-main.auto-start", autoStart),
				new PropertyElement(owner, "item-slideshow-main.time-per-slide", timePerSlide),
				new PropertyElement(owner, "item-slideshow-main.effect", effect),
				new PropertyElement(owner, "item-slideshow-main.parameters", parameters),
				new PropertyElement(owner, "item-slideshow-thumbnails.thumbnails-position", thumbPos),
				new PropertyElement(owner, "item-slideshow-thumbnails.thumb-width", thumbWidth),
				new PropertyElement(owner, "item-slideshow-thumbnails.thumb-height", thumbHeight),
				new PropertyElement(owner, "item-slideshow-thumbnails.list-columns", thumbColumns.ToString())
			).Element;
		}

		/// <summary>
		/// Estimates how many thumbnails fit across the list as list width divided by thumbnail
		/// width plus 8, using integer division. For thumb-width 100 and list-width 450, 450 / 108
		/// gives 4 columns. If either width fails to parse, or the result falls outside 1 to 6, the
		/// result is 1. For example, 50 / 108 = 0 and 900 / 108 = 8 both give 1.
		/// </summary>
		private static int GetThumbColumns(string thumbWidth, string listWidth) {
			if (int.TryParse(thumbWidth, out int tw) && int.TryParse(listWidth, out int lw)) {
				tw = tw + 8;  // allow for width margins and border of the thumbnails.
				int columns = lw / tw;
				// A count above 6 is not clamped to 6; it falls through to the default of 1.
				if (columns >= 1 && columns <= 6)
					return columns;
			}

			return 1;
		}

		private SdfConverter _sdfConverter;
	}
}
