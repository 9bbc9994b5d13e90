/*
 * String constants for the gallery-container style group, each value being
 * 'styles-gallery-container.' plus a hyphenated name; there are border, padding and box keys but
 * no font or margin keys.
 */
namespace PropertyKeys
{
   internal static class StylesGalleryContainer
   {
      public const string BackgroundColor = "styles-gallery-container.background-color";
      public const string BorderColor = "styles-gallery-container.border-color";
      public const string BorderStyle = "styles-gallery-container.border-style";
      public const string BorderWidth = "styles-gallery-container.border-width";
      public const string BoxShadow = "styles-gallery-container.box-shadow";
      /// <summary>
      /// BoxSizing is also declared in StylesImageContainer, and the two are separate keys because
      /// each carries its own prefix.
      /// </summary>
      public const string BoxSizing = "styles-gallery-container.box-sizing";
      public const string Color = "styles-gallery-container.color";
      public const string Other = "styles-gallery-container.other";
      public const string PaddingBottom = "styles-gallery-container.padding-bottom";
      public const string PaddingLeft = "styles-gallery-container.padding-left";
      public const string PaddingRight = "styles-gallery-container.padding-right";
      public const string PaddingTop = "styles-gallery-container.padding-top";
      public const string Selector = "styles-gallery-container.selector";
   }
}
