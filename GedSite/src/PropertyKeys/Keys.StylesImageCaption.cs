/*
 * String constants for the image-caption style group, each value being 'styles-image-caption.'
 * plus a hyphenated name covering background, border, shadow, font, padding and text alignment.
 */
namespace PropertyKeys
{
   /// <summary>
   /// Its seventeen suffixes are the same set StylesImageText uses, so the two groups have matching
   /// settings key for key, differing only in the prefix.
   /// </summary>
   internal static class StylesImageCaption
   {
      public const string BackgroundColor = "styles-image-caption.background-color";
      public const string BorderColor = "styles-image-caption.border-color";
      public const string BorderStyle = "styles-image-caption.border-style";
      public const string BorderWidth = "styles-image-caption.border-width";
      public const string BoxShadow = "styles-image-caption.box-shadow";
      public const string Color = "styles-image-caption.color";
      public const string FontFamily = "styles-image-caption.font-family";
      public const string FontSize = "styles-image-caption.font-size";
      public const string FontStyle = "styles-image-caption.font-style";
      public const string FontWeight = "styles-image-caption.font-weight";
      public const string Other = "styles-image-caption.other";
      public const string PaddingBottom = "styles-image-caption.padding-bottom";
      public const string PaddingLeft = "styles-image-caption.padding-left";
      public const string PaddingRight = "styles-image-caption.padding-right";
      public const string PaddingTop = "styles-image-caption.padding-top";
      public const string Selector = "styles-image-caption.selector";
      public const string TextAlign = "styles-image-caption.text-align";
   }
}
