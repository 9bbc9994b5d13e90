/*
 * String constants for the footer style group, each value being 'styles-footer.' followed by a
 * hyphenated setting name; the group has padding keys but no margin or border keys.
 */
namespace PropertyKeys
{
   internal static class StylesFooter
   {
      public const string BackgroundColor = "styles-footer.background-color";
      public const string BackgroundImage = "styles-footer.background-image";
      public const string Color = "styles-footer.color";
      public const string FontFamily = "styles-footer.font-family";
      public const string FontSize = "styles-footer.font-size";
      public const string FontStyle = "styles-footer.font-style";
      public const string FontWeight = "styles-footer.font-weight";
      /// <summary>
      /// Other and Selector use suffixes that are not CSS property names, while the remaining
      /// thirteen match CSS properties.
      /// </summary>
      public const string Other = "styles-footer.other";
      public const string PaddingBottom = "styles-footer.padding-bottom";
      public const string PaddingLeft = "styles-footer.padding-left";
      public const string PaddingRight = "styles-footer.padding-right";
      public const string PaddingTop = "styles-footer.padding-top";
      public const string Selector = "styles-footer.selector";
      public const string TextAlign = "styles-footer.text-align";
      public const string TextDecoration = "styles-footer.text-decoration";
   }
}
