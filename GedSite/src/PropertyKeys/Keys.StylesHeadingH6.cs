/*
 * Names the sixth-level heading settings as string constants: colour, font and text decoration in
 * StylesHeadingH6, and the four margins in StylesHeadingH6Spacing, each class adding its own
 * Selector.
 */
namespace PropertyKeys
{
   internal static class StylesHeadingH6
   {
      public const string Color = "styles-heading-h6.color";
      public const string FontFamily = "styles-heading-h6.font-family";
      public const string FontSize = "styles-heading-h6.font-size";
      public const string FontStyle = "styles-heading-h6.font-style";
      public const string FontWeight = "styles-heading-h6.font-weight";
      public const string Selector = "styles-heading-h6.selector";
      public const string TextDecoration = "styles-heading-h6.text-decoration";
   }
   /// <summary>
   /// Margin keys here carry '-spacing' in their prefix, for example MarginTop is
   /// 'styles-heading-h6-spacing.margin-top', so they differ from any StylesHeadingH6 key.
   /// </summary>
   internal static class StylesHeadingH6Spacing
   {
      public const string MarginBottom = "styles-heading-h6-spacing.margin-bottom";
      public const string MarginLeft = "styles-heading-h6-spacing.margin-left";
      public const string MarginRight = "styles-heading-h6-spacing.margin-right";
      public const string MarginTop = "styles-heading-h6-spacing.margin-top";
      public const string Selector = "styles-heading-h6-spacing.selector";
   }
}
