/*
 * Three string constants for inline images, 'styles-image-inline.' followed by 'display', 'float'
 * or 'selector'.
 */
namespace PropertyKeys
{
   internal static class StylesImageInline
   {
      public const string Display = "styles-image-inline.display";
      public const string Float = "styles-image-inline.float";
      public const string Selector = "styles-image-inline.selector";
   }
}
