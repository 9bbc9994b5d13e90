/*
 * String constants for the image-gallery group: the four margins, an overflow key and a selector,
 * each value beginning 'styles-image-gallery.'; 'overflow' appears in no other class of this
 * namespace.
 */
namespace PropertyKeys
{
   internal static class StylesImageGallery
   {
      public const string MarginBottom = "styles-image-gallery.margin-bottom";
      public const string MarginLeft = "styles-image-gallery.margin-left";
      public const string MarginRight = "styles-image-gallery.margin-right";
      public const string MarginTop = "styles-image-gallery.margin-top";
      public const string Overflow = "styles-image-gallery.overflow";
      public const string Selector = "styles-image-gallery.selector";
   }
}
