/*
 * Builds an item-image element from a source picture whose title holds an image path without its
 * extension, relative to the input folder given at construction. The extension is found by
 * searching that folder for a file with the same base name, and the full path must then exist. The
 * image is copied through UserImageDialogHandler.CopyToInputFolder, whose returned path is stored
 * as the image. Page-section and clear labels are mapped, thumbnail and link types are derived,
 * and an embedded caption can replace the stored one.
 */
using System;
using System.IO;
using System.Xml;

using CalnoVia.Genealogy;
using CalnoVia.Imaging;
using CalnoVia.Properties;
using CalnoVia.Xml;

namespace GedSite.SDF
{
  /// <summary>
  /// Converts a user item in the SimpleFolio file to a GedSite item.
  /// </summary>
  internal sealed class ItemPicture
    : IUserItemConverter
  {
    /// <summary>
    /// Every relative title path is resolved against this folder.
    /// </summary>
    private string _ssInputFolderPath;

    public ItemPicture(string ssInputFolderPath)
    {
      _ssInputFolderPath = ssInputFolderPath;
    }

    public XmlElement Convert(PropertiesContext pc, XmlElement gsParent, XmlElement ssElement)
    {
      XmlDocument gsDoc = pc.File.DocumentElement.OwnerDocument;

      var ssRelativeFilePath = ssElement.GetChildValue("title");

			// The title contains a relative file path that needs to be made fully qualified
			var ssImage = Path.Combine(_ssInputFolderPath, ssRelativeFilePath);
			// With folder 'C:\in' and title 'pics\mom', and 'mom.jpg' present, the path becomes
			// 'C:\in\pics\mom.jpg'. With no match the extension is empty, and the existence check
			// below tests the bare path.
			ssImage = ssImage + GetExtension(ssImage);

      // A missing image stops the conversion with a FileNotFoundException carrying the full path,
      // before anything is copied.
      if (!File.Exists(ssImage)) {
        throw new FileNotFoundException(ssImage);
      }

			var ssEnabled = ssElement.GetChildValue("enabled");

			var ssPS = ssElement.GetChildValue("ps");
			ssPS = PropertyMaps.TransformEnumIndex(
				ssPS,
				"Content" + ":" + "content" + ":" +
				"Sidebar" + ":" + "sidebar" + ":" +
				"Extra" + ":" + "extra" + ":" +
				"Header" + ":" + "header" + ":" +
				"Footer" + ":" + "footer");

			var ssClear = ssElement.GetChildValue("clear");
			ssClear = PropertyMaps.TransformEnumIndex(
				ssClear,
				"Both" + ":" + "both" + ":" +
				"Left" + ":" + "left" + ":" +
				"Right" + ":" + "right" + ":" +
				"None" + ":" + "none");

			// image-class: 'left' | 'right' | 'center' | 'single'
			var ssImageClass = ssElement.GetChildValue("image-class").ToLower();

			var ssUseCaption = ssElement.GetChildValue("useCaption");
			var ssCaption = ssElement.GetChildValue("caption");
			var ssHtmlTitle = ssElement.GetChildValue("html-title");
			var ssAltText = ssElement.GetChildValue("alt-text");

			var ssThumbOption = ssElement.GetChildValue("thumb-option");
			// Only the exact value 'None' turns thumbnails off; anything else, including an empty
			// value, becomes 'thumbnail'.
			ssThumbOption = (ssThumbOption.Equals("None")) ? "none" : "thumbnail";
			var ssThumbWidth = ssElement.GetChildValue("thumb-width");
			var ssThumbHeight = ssElement.GetChildValue("thumb-height");

			var ssHref = ssElement.GetChildValue("href");
			// A non-empty href makes this a 'url' link. Otherwise the type is 'none', and the
			// empty url is still written.
			var linkType = (string.IsNullOrEmpty(ssHref)) ? "none" : "url";

			var ssShowLightBox = ssElement.GetChildValue("enable-lightbox");

			// The copied path becomes item.image, while item.title keeps the relative path from
			// the source.
			var gsImagePath = UserImageDialogHandler.CopyToInputFolder(pc, ssImage);

			// When useCaption is '1', a non-empty caption embedded in the image metadata replaces
			// the source caption; an empty one leaves the source caption in place.
			if (ssUseCaption.Equals("1") && File.Exists(ssImage)) {
				var oMetadata = new ImageMetadata(ssImage);
				if (!string.IsNullOrEmpty(oMetadata.Caption)) {
					ssCaption = oMetadata.Caption;
				}
			}

			var gsItem =
				new PropertyElement(gsDoc, "item-image", new PropertyElement[] {
          new PropertyElement(gsDoc, "item.title", ssRelativeFilePath),
					new PropertyElement(gsDoc, "item.enabled", ssEnabled),
					new PropertyElement(gsDoc, "item.image", gsImagePath),
					new PropertyElement(gsDoc, "item.use-embedded-caption", ssUseCaption),
					new PropertyElement(gsDoc, "item.image-caption", ssCaption),
					new PropertyElement(gsDoc, "item.title-attribute", ssHtmlTitle),
					new PropertyElement(gsDoc, "item.alt-attribute", ssAltText),
					new PropertyElement(gsDoc, "item.page-section", ssPS),
					new PropertyElement(gsDoc, "item.clear", ssClear),
					new PropertyElement(gsDoc, "item.align", ssImageClass),
					new PropertyElement(gsDoc, "item.show-lightbox", ssShowLightBox),
					new PropertyElement(gsDoc, "item-image-link.type", linkType),
					new PropertyElement(gsDoc, "item-image-link.url", ssHref),
					new PropertyElement(gsDoc, "item.thumbnail-width", ssThumbWidth),
					new PropertyElement(gsDoc, "item.thumbnail-option", ssThumbOption),
					new PropertyElement(gsDoc, "item.thumbnail-height", ssThumbHeight),
        }).Element;

      return gsItem;
    }

    /// <summary>
    /// Returns the extension, with its dot, of the first file in the path's directory whose name is
    /// the path's file name followed by '.' and anything, or an empty string if none matches.
    /// Directory.GetFiles does not promise an order, so when 'mom.jpg' and 'mom.png' both exist,
    /// whichever comes first is used.
    /// </summary>
    private static string GetExtension(string imageFilePath)
    {
			var filespec = new string[] { Path.GetFileName(imageFilePath) + ".*" };

			var folderPath = Path.GetDirectoryName(imageFilePath);

			var filenames = Directory.GetFiles(folderPath, filespec[0]);

			if (filenames.Length == 0) {
				return String.Empty;
			}

			return Path.GetExtension(filenames[0]);
		}
	}
}
