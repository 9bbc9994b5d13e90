/*
 * String constants for the map item list style group, each value 'styles-map-item-list.' plus a
 * hyphenated name for background, border, shadow, colour, list style, margin or padding.
 */
namespace PropertyKeys
{
   /// <summary>
   /// 'styles-map-item-list' is the start of 'styles-map-item-list-item', so keys of
   /// StylesMapItemListItem are separated from these only by the dot that follows the prefix.
   /// </summary>
   internal static class StylesMapItemList
   {
      public const string BackgroundColor = "styles-map-item-list.background-color";
      public const string BorderColor = "styles-map-item-list.border-color";
      public const string BorderStyle = "styles-map-item-list.border-style";
      public const string BorderWidth = "styles-map-item-list.border-width";
      public const string BoxShadow = "styles-map-item-list.box-shadow";
      public const string Color = "styles-map-item-list.color";
      /// <summary>
      /// ListStylePosition and ListStyleType are declared only in this class; the item class has
      /// font keys instead.
      /// </summary>
      public const string ListStylePosition = "styles-map-item-list.list-style-position";
      public const string ListStyleType = "styles-map-item-list.list-style-type";
      public const string MarginBottom = "styles-map-item-list.margin-bottom";
      public const string MarginLeft = "styles-map-item-list.margin-left";
      public const string MarginRight = "styles-map-item-list.margin-right";
      public const string MarginTop = "styles-map-item-list.margin-top";
      public const string PaddingBottom = "styles-map-item-list.padding-bottom";
      public const string PaddingLeft = "styles-map-item-list.padding-left";
      public const string PaddingRight = "styles-map-item-list.padding-right";
      public const string PaddingTop = "styles-map-item-list.padding-top";
      public const string Selector = "styles-map-item-list.selector";
   }
}
