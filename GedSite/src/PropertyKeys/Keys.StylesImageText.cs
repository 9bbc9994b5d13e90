/*
 * String constants for the image-text style group, each 'styles-image-text.' followed by a
 * hyphenated setting name for background, border, shadow, colour, font, padding or alignment.
 */
namespace PropertyKeys
{
   /// <summary>
   /// The seventeen suffixes are identical to those of StylesImageCaption, so a setting added to
   /// one group needs a separate constant, with its own prefix, to exist in the other.
   /// </summary>
   internal static class StylesImageText
   {
      public const string BackgroundColor = "styles-image-text.background-color";
      public const string BorderColor = "styles-image-text.border-color";
      public const string BorderStyle = "styles-image-text.border-style";
      public const string BorderWidth = "styles-image-text.border-width";
      public const string BoxShadow = "styles-image-text.box-shadow";
      public const string Color = "styles-image-text.color";
      public const string FontFamily = "styles-image-text.font-family";
      public const string FontSize = "styles-image-text.font-size";
      public const string FontStyle = "styles-image-text.font-style";
      public const string FontWeight = "styles-image-text.font-weight";
      public const string Other = "styles-image-text.other";
      public const string PaddingBottom = "styles-image-text.padding-bottom";
      public const string PaddingLeft = "styles-image-text.padding-left";
      public const string PaddingRight = "styles-image-text.padding-right";
      public const string PaddingTop = "styles-image-text.padding-top";
      public const string Selector = "styles-image-text.selector";
      public const string TextAlign = "styles-image-text.text-align";
   }
}
