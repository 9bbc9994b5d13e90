/*
 * String constants for the header style group; each value joins 'styles-header', a dot and a
 * hyphenated setting name, covering background, border, shadow, colour, font, padding and
 * alignment settings plus Other and Selector.
 */
namespace PropertyKeys
{
   internal static class StylesHeader
   {
      public const string BackgroundColor = "styles-header.background-color";
      public const string BackgroundImage = "styles-header.background-image";
      /// <summary>
      /// BorderColor, BorderStyle and BorderWidth are three separate strings rather than one
      /// combined border key, the same split used by the other bordered groups such as
      /// StylesImageCaption.
      /// </summary>
      public const string BorderColor = "styles-header.border-color";
      public const string BorderStyle = "styles-header.border-style";
      public const string BorderWidth = "styles-header.border-width";
      public const string BoxShadow = "styles-header.box-shadow";
      public const string Color = "styles-header.color";
      public const string FontFamily = "styles-header.font-family";
      public const string FontSize = "styles-header.font-size";
      public const string FontStyle = "styles-header.font-style";
      public const string FontWeight = "styles-header.font-weight";
      public const string Other = "styles-header.other";
      public const string PaddingBottom = "styles-header.padding-bottom";
      public const string PaddingLeft = "styles-header.padding-left";
      public const string PaddingRight = "styles-header.padding-right";
      public const string PaddingTop = "styles-header.padding-top";
      public const string Selector = "styles-header.selector";
      public const string TextAlign = "styles-header.text-align";
   }
}
