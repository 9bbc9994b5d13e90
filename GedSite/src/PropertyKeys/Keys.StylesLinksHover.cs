/*
 * Nine string constants for the hover link state, for example Color is 'styles-links-hover.color';
 * the set covers background, colour, font, decoration, Other and Selector.
 */
namespace PropertyKeys
{
   internal static class StylesLinksHover
   {
      public const string BackgroundColor = "styles-links-hover.background-color";
      public const string Color = "styles-links-hover.color";
      public const string FontFamily = "styles-links-hover.font-family";
      public const string FontSize = "styles-links-hover.font-size";
      public const string FontStyle = "styles-links-hover.font-style";
      public const string FontWeight = "styles-links-hover.font-weight";
      public const string Other = "styles-links-hover.other";
      public const string Selector = "styles-links-hover.selector";
      public const string TextDecoration = "styles-links-hover.text-decoration";
   }
}
