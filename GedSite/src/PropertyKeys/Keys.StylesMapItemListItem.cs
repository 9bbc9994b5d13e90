/*
 * String constants for the items of the map item list, each 'styles-map-item-list-item.' plus a
 * hyphenated setting name.
 */
namespace PropertyKeys
{
   /// <summary>
   /// Nineteen members cover background, border, shadow, colour, four font settings, top and bottom
   /// margins, four paddings, alignment, decoration and a selector; unlike StylesMapItemList it has
   /// no left or right margin keys.
   /// </summary>
   internal static class StylesMapItemListItem
   {
      public const string BackgroundColor = "styles-map-item-list-item.background-color";
      public const string BorderColor = "styles-map-item-list-item.border-color";
      public const string BorderStyle = "styles-map-item-list-item.border-style";
      public const string BorderWidth = "styles-map-item-list-item.border-width";
      public const string BoxShadow = "styles-map-item-list-item.box-shadow";
      public const string Color = "styles-map-item-list-item.color";
      public const string FontFamily = "styles-map-item-list-item.font-family";
      public const string FontSize = "styles-map-item-list-item.font-size";
      public const string FontStyle = "styles-map-item-list-item.font-style";
      public const string FontWeight = "styles-map-item-list-item.font-weight";
      /// <summary>
      /// MarginBottom is 'styles-map-item-list-item.margin-bottom', whereas
      /// StylesMapItemList.MarginBottom is 'styles-map-item-list.margin-bottom'; the two differ
      /// only by '-item' before the dot.
      /// </summary>
      public const string MarginBottom = "styles-map-item-list-item.margin-bottom";
      public const string MarginTop = "styles-map-item-list-item.margin-top";
      public const string PaddingBottom = "styles-map-item-list-item.padding-bottom";
      public const string PaddingLeft = "styles-map-item-list-item.padding-left";
      public const string PaddingRight = "styles-map-item-list-item.padding-right";
      public const string PaddingTop = "styles-map-item-list-item.padding-top";
      public const string Selector = "styles-map-item-list-item.selector";
      public const string TextAlign = "styles-map-item-list-item.text-align";
      public const string TextDecoration = "styles-map-item-list-item.text-decoration";
   }
}
