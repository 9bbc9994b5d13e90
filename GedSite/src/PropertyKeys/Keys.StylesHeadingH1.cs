/*
 * Three classes hold string constants for first-level heading settings: StylesHeadingH1 for
 * colour, font and decoration, StylesHeadingH1Spacing for margins, and StylesHeadingH1Imagepage
 * for alignment, each with its own prefix.
 */
namespace PropertyKeys
{
   internal static class StylesHeadingH1
   {
      public const string Color = "styles-heading-h1.color";
      public const string FontFamily = "styles-heading-h1.font-family";
      public const string FontSize = "styles-heading-h1.font-size";
      public const string FontStyle = "styles-heading-h1.font-style";
      public const string FontWeight = "styles-heading-h1.font-weight";
      public const string Selector = "styles-heading-h1.selector";
      public const string TextDecoration = "styles-heading-h1.text-decoration";
   }
   /// <summary>
   /// The prefix 'styles-heading-h1' is also the start of 'styles-heading-h1-imagepage' and
   /// 'styles-heading-h1-spacing', so grouping these keys by prefix needs the dot to keep the three
   /// classes apart.
   /// </summary>
   internal static class StylesHeadingH1Imagepage
   {
      public const string Selector = "styles-heading-h1-imagepage.selector";
      public const string TextAlign = "styles-heading-h1-imagepage.text-align";
   }
   internal static class StylesHeadingH1Spacing
   {
      public const string MarginBottom = "styles-heading-h1-spacing.margin-bottom";
      public const string MarginLeft = "styles-heading-h1-spacing.margin-left";
      public const string MarginRight = "styles-heading-h1-spacing.margin-right";
      public const string MarginTop = "styles-heading-h1-spacing.margin-top";
      public const string Selector = "styles-heading-h1-spacing.selector";
   }
}
