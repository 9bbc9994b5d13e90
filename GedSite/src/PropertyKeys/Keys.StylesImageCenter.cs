/*
 * String constants for the centred-image group: a float key, the four margins and a selector, each
 * prefixed 'styles-image-center.', the same six suffixes StylesImageLeft and StylesImageRight use.
 */
namespace PropertyKeys
{
   internal static class StylesImageCenter
   {
      public const string Float = "styles-image-center.float";
      public const string MarginBottom = "styles-image-center.margin-bottom";
      public const string MarginLeft = "styles-image-center.margin-left";
      public const string MarginRight = "styles-image-center.margin-right";
      public const string MarginTop = "styles-image-center.margin-top";
      public const string Selector = "styles-image-center.selector";
   }
}
