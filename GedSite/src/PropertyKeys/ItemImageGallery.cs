/*
 * Names seven settings under item-image-gallery.: box and thumb width and height, show-caption,
 * show-filename and text-link-label.
 */
namespace PropertyKeys {
	static class ItemImageGallery {
		public const string BoxHeight = "item-image-gallery.box-height";
		public const string BoxWidth = "item-image-gallery.box-width";
		public const string ShowCaption = "item-image-gallery.show-caption";
		public const string ShowFilename = "item-image-gallery.show-filename";
		public const string TextLinkLabel = "item-image-gallery.text-link-label";
		public const string ThumbHeight = "item-image-gallery.thumb-height";
		public const string ThumbWidth = "item-image-gallery.thumb-width";
	}
}
