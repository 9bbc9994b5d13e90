/*
 * Names the right-placed image settings as six string constants, for example MarginLeft is
 * 'styles-image-right.margin-left'; the suffixes match those of StylesImageLeft and
 * StylesImageCenter.
 */
namespace PropertyKeys
{
   internal static class StylesImageRight
   {
      public const string Float = "styles-image-right.float";
      public const string MarginBottom = "styles-image-right.margin-bottom";
      public const string MarginLeft = "styles-image-right.margin-left";
      public const string MarginRight = "styles-image-right.margin-right";
      public const string MarginTop = "styles-image-right.margin-top";
      public const string Selector = "styles-image-right.selector";
   }
}
