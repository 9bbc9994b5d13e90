/*
 * String constants for left-placed images: float, the four margins and a selector under the prefix
 * 'styles-image-left.', matching the suffixes of StylesImageCenter and StylesImageRight.
 */
namespace PropertyKeys
{
   internal static class StylesImageLeft
   {
      public const string Float = "styles-image-left.float";
      public const string MarginBottom = "styles-image-left.margin-bottom";
      public const string MarginLeft = "styles-image-left.margin-left";
      public const string MarginRight = "styles-image-left.margin-right";
      public const string MarginTop = "styles-image-left.margin-top";
      public const string Selector = "styles-image-left.selector";
   }
}
