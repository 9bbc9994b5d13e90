/*
 * Constants naming the third-level heading settings: StylesHeadingH3 covers colour, font and text
 * decoration, and StylesHeadingH3Spacing covers margins, each value being its class prefix, a dot
 * and a hyphenated name.
 */
namespace PropertyKeys
{
   internal static class StylesHeadingH3
   {
      public const string Color = "styles-heading-h3.color";
      public const string FontFamily = "styles-heading-h3.font-family";
      public const string FontSize = "styles-heading-h3.font-size";
      public const string FontStyle = "styles-heading-h3.font-style";
      public const string FontWeight = "styles-heading-h3.font-weight";
      public const string Selector = "styles-heading-h3.selector";
      public const string TextDecoration = "styles-heading-h3.text-decoration";
   }
   /// <summary>
   /// These margin keys use 'styles-heading-h3-spacing' rather than 'styles-heading-h3', so they
   /// never share a string with the font keys even though both classes declare a Selector.
   /// </summary>
   internal static class StylesHeadingH3Spacing
   {
      public const string MarginBottom = "styles-heading-h3-spacing.margin-bottom";
      public const string MarginLeft = "styles-heading-h3-spacing.margin-left";
      public const string MarginRight = "styles-heading-h3-spacing.margin-right";
      public const string MarginTop = "styles-heading-h3-spacing.margin-top";
      public const string Selector = "styles-heading-h3-spacing.selector";
   }
}
