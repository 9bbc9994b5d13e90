/*
 * String constants for the image-container style group, each value being 'styles-image-container.'
 * and a hyphenated name. It has seventeen members like StylesImageCaption and StylesImageText, but
 * has a 'box-sizing' key where they have 'font-size'.
 */
namespace PropertyKeys
{
   internal static class StylesImageContainer
   {
      public const string BackgroundColor = "styles-image-container.background-color";
      public const string BorderColor = "styles-image-container.border-color";
      public const string BorderStyle = "styles-image-container.border-style";
      public const string BorderWidth = "styles-image-container.border-width";
      public const string BoxShadow = "styles-image-container.box-shadow";
      /// <summary>
      /// BoxSizing also appears in StylesGalleryContainer; the two are distinct strings because
      /// their prefixes differ.
      /// </summary>
      public const string BoxSizing = "styles-image-container.box-sizing";
      public const string Color = "styles-image-container.color";
      public const string FontFamily = "styles-image-container.font-family";
      public const string FontStyle = "styles-image-container.font-style";
      public const string FontWeight = "styles-image-container.font-weight";
      /// <summary>
      /// Other and Selector are the two suffixes in this class that are not CSS property names.
      /// </summary>
      public const string Other = "styles-image-container.other";
      public const string PaddingBottom = "styles-image-container.padding-bottom";
      public const string PaddingLeft = "styles-image-container.padding-left";
      public const string PaddingRight = "styles-image-container.padding-right";
      public const string PaddingTop = "styles-image-container.padding-top";
      public const string Selector = "styles-image-container.selector";
      public const string TextAlign = "styles-image-container.text-align";
   }
}
