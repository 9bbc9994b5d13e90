/*
 * Six string constants under 'styles-map-container.': three border keys, a box shadow, a colour
 * and a selector.
 */
namespace PropertyKeys
{
   internal static class StylesMapContainer
   {
      public const string BorderColor = "styles-map-container.border-color";
      public const string BorderStyle = "styles-map-container.border-style";
      public const string BorderWidth = "styles-map-container.border-width";
      public const string BoxShadow = "styles-map-container.box-shadow";
      public const string Color = "styles-map-container.color";
      public const string Selector = "styles-map-container.selector";
   }
}
