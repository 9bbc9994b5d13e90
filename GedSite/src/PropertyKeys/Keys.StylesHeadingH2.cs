/*
 * String constants for second-level heading settings, split between StylesHeadingH2 for colour,
 * font and text decoration and StylesHeadingH2Spacing for the four margins; each class has its own
 * Selector key.
 */
namespace PropertyKeys
{
   internal static class StylesHeadingH2
   {
      public const string Color = "styles-heading-h2.color";
      public const string FontFamily = "styles-heading-h2.font-family";
      public const string FontSize = "styles-heading-h2.font-size";
      public const string FontStyle = "styles-heading-h2.font-style";
      public const string FontWeight = "styles-heading-h2.font-weight";
      public const string Selector = "styles-heading-h2.selector";
      public const string TextDecoration = "styles-heading-h2.text-decoration";
   }
   /// <summary>
   /// 'styles-heading-h2' begins 'styles-heading-h2-spacing' as well, so only the dot separates the
   /// two groups' keys.
   /// </summary>
   internal static class StylesHeadingH2Spacing
   {
      public const string MarginBottom = "styles-heading-h2-spacing.margin-bottom";
      public const string MarginLeft = "styles-heading-h2-spacing.margin-left";
      public const string MarginRight = "styles-heading-h2-spacing.margin-right";
      public const string MarginTop = "styles-heading-h2-spacing.margin-top";
      public const string Selector = "styles-heading-h2-spacing.selector";
   }
}
