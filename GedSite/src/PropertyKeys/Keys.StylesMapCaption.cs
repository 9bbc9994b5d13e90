/*
 * Seven string constants for the map caption, each 'styles-map-caption.' plus 'color', a font
 * setting, 'selector' or 'text-align'; there are no border, padding or background keys.
 */
namespace PropertyKeys
{
   internal static class StylesMapCaption
   {
      public const string Color = "styles-map-caption.color";
      public const string FontFamily = "styles-map-caption.font-family";
      public const string FontSize = "styles-map-caption.font-size";
      public const string FontStyle = "styles-map-caption.font-style";
      public const string FontWeight = "styles-map-caption.font-weight";
      public const string Selector = "styles-map-caption.selector";
      public const string TextAlign = "styles-map-caption.text-align";
   }
}
