/*
 * String constants for fifth-level heading settings; StylesHeadingH5 holds seven keys for colour,
 * font, selector and decoration, and StylesHeadingH5Spacing holds five for margins and selector.
 */
namespace PropertyKeys
{
   internal static class StylesHeadingH5
   {
      public const string Color = "styles-heading-h5.color";
      public const string FontFamily = "styles-heading-h5.font-family";
      public const string FontSize = "styles-heading-h5.font-size";
      public const string FontStyle = "styles-heading-h5.font-style";
      public const string FontWeight = "styles-heading-h5.font-weight";
      public const string Selector = "styles-heading-h5.selector";
      public const string TextDecoration = "styles-heading-h5.text-decoration";
   }
   /// <summary>
   /// As at every heading level, the spacing prefix extends the heading prefix, so the text before
   /// the dot, not a starts-with test on 'styles-heading-h5', is what tells the two groups apart.
   /// </summary>
   internal static class StylesHeadingH5Spacing
   {
      public const string MarginBottom = "styles-heading-h5-spacing.margin-bottom";
      public const string MarginLeft = "styles-heading-h5-spacing.margin-left";
      public const string MarginRight = "styles-heading-h5-spacing.margin-right";
      public const string MarginTop = "styles-heading-h5-spacing.margin-top";
      public const string Selector = "styles-heading-h5-spacing.selector";
   }
}
