/*
 * Defines the fourth-level heading setting names in two classes, one for colour, font and
 * decoration and one for the four margins, following the same layout as the other heading levels.
 */
namespace PropertyKeys
{
   internal static class StylesHeadingH4
   {
      public const string Color = "styles-heading-h4.color";
      public const string FontFamily = "styles-heading-h4.font-family";
      public const string FontSize = "styles-heading-h4.font-size";
      public const string FontStyle = "styles-heading-h4.font-style";
      public const string FontWeight = "styles-heading-h4.font-weight";
      public const string Selector = "styles-heading-h4.selector";
      public const string TextDecoration = "styles-heading-h4.text-decoration";
   }
   /// <summary>
   /// StylesHeadingH4.Selector is 'styles-heading-h4.selector' and StylesHeadingH4Spacing.Selector
   /// is 'styles-heading-h4-spacing.selector', two distinct keys.
   /// </summary>
   internal static class StylesHeadingH4Spacing
   {
      public const string MarginBottom = "styles-heading-h4-spacing.margin-bottom";
      public const string MarginLeft = "styles-heading-h4-spacing.margin-left";
      public const string MarginRight = "styles-heading-h4-spacing.margin-right";
      public const string MarginTop = "styles-heading-h4-spacing.margin-top";
      public const string Selector = "styles-heading-h4-spacing.selector";
   }
}
