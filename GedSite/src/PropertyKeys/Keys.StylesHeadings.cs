/*
 * Holds string constants for all six heading levels in one class, each value being
 * 'styles-headings.' plus a level and a setting name. It sits alongside the per-level classes such
 * as StylesHeadingH1 without sharing any string with them: StylesHeadings.H1Color is
 * 'styles-headings.h1-color', whereas StylesHeadingH1.Color is 'styles-heading-h1.color'. Every
 * level has the same eleven members, so adding a setting means adding it six times.
 */
namespace PropertyKeys
{
   /// <summary>
   /// Members are grouped by level in order h1 to h6, and within each level run alphabetically
   /// after the bare level key.
   /// </summary>
   internal static class StylesHeadings
   {
      /// <summary>
      /// The bare level key, here 'styles-headings.h1', is itself the start of every other h1 key,
      /// such as 'styles-headings.h1-color', so a starts-with test on it also matches the other
      /// ten.
      /// </summary>
      public const string H1 = "styles-headings.h1";
      public const string H1Color = "styles-headings.h1-color";
      public const string H1FontFamily = "styles-headings.h1-font-family";
      public const string H1FontSize = "styles-headings.h1-font-size";
      public const string H1FontStyle = "styles-headings.h1-font-style";
      public const string H1FontWeight = "styles-headings.h1-font-weight";
      public const string H1MarginBottom = "styles-headings.h1-margin-bottom";
      public const string H1MarginLeft = "styles-headings.h1-margin-left";
      public const string H1MarginRight = "styles-headings.h1-margin-right";
      public const string H1MarginTop = "styles-headings.h1-margin-top";
      public const string H1TextDecoration = "styles-headings.h1-text-decoration";
      /// <summary>
      /// The h2 block repeats the h1 pattern: the level key, then colour, four font settings, four
      /// margins and text decoration.
      /// </summary>
      public const string H2 = "styles-headings.h2";
      public const string H2Color = "styles-headings.h2-color";
      public const string H2FontFamily = "styles-headings.h2-font-family";
      public const string H2FontSize = "styles-headings.h2-font-size";
      public const string H2FontStyle = "styles-headings.h2-font-style";
      public const string H2FontWeight = "styles-headings.h2-font-weight";
      public const string H2MarginBottom = "styles-headings.h2-margin-bottom";
      public const string H2MarginLeft = "styles-headings.h2-margin-left";
      public const string H2MarginRight = "styles-headings.h2-margin-right";
      public const string H2MarginTop = "styles-headings.h2-margin-top";
      public const string H2TextDecoration = "styles-headings.h2-text-decoration";
      /// <summary>
      /// For h3 each suffix is 'h3-' followed by the setting, so H3MarginTop holds
      /// 'styles-headings.h3-margin-top'.
      /// </summary>
      public const string H3 = "styles-headings.h3";
      public const string H3Color = "styles-headings.h3-color";
      public const string H3FontFamily = "styles-headings.h3-font-family";
      public const string H3FontSize = "styles-headings.h3-font-size";
      public const string H3FontStyle = "styles-headings.h3-font-style";
      public const string H3FontWeight = "styles-headings.h3-font-weight";
      public const string H3MarginBottom = "styles-headings.h3-margin-bottom";
      public const string H3MarginLeft = "styles-headings.h3-margin-left";
      public const string H3MarginRight = "styles-headings.h3-margin-right";
      public const string H3MarginTop = "styles-headings.h3-margin-top";
      public const string H3TextDecoration = "styles-headings.h3-text-decoration";
      /// <summary>
      /// The h4 keys follow the same eleven-member pattern; none of the levels has padding, border
      /// or background keys.
      /// </summary>
      public const string H4 = "styles-headings.h4";
      public const string H4Color = "styles-headings.h4-color";
      public const string H4FontFamily = "styles-headings.h4-font-family";
      public const string H4FontSize = "styles-headings.h4-font-size";
      public const string H4FontStyle = "styles-headings.h4-font-style";
      public const string H4FontWeight = "styles-headings.h4-font-weight";
      public const string H4MarginBottom = "styles-headings.h4-margin-bottom";
      public const string H4MarginLeft = "styles-headings.h4-margin-left";
      public const string H4MarginRight = "styles-headings.h4-margin-right";
      public const string H4MarginTop = "styles-headings.h4-margin-top";
      public const string H4TextDecoration = "styles-headings.h4-text-decoration";
      /// <summary>
      /// H5FontSize, for example, is 'styles-headings.h5-font-size', built from prefix, level and
      /// setting just as in the other blocks.
      /// </summary>
      public const string H5 = "styles-headings.h5";
      public const string H5Color = "styles-headings.h5-color";
      public const string H5FontFamily = "styles-headings.h5-font-family";
      public const string H5FontSize = "styles-headings.h5-font-size";
      public const string H5FontStyle = "styles-headings.h5-font-style";
      public const string H5FontWeight = "styles-headings.h5-font-weight";
      public const string H5MarginBottom = "styles-headings.h5-margin-bottom";
      public const string H5MarginLeft = "styles-headings.h5-margin-left";
      public const string H5MarginRight = "styles-headings.h5-margin-right";
      public const string H5MarginTop = "styles-headings.h5-margin-top";
      public const string H5TextDecoration = "styles-headings.h5-text-decoration";
      /// <summary>
      /// The h6 block closes the class with the same eleven members as every other level.
      /// </summary>
      public const string H6 = "styles-headings.h6";
      public const string H6Color = "styles-headings.h6-color";
      public const string H6FontFamily = "styles-headings.h6-font-family";
      public const string H6FontSize = "styles-headings.h6-font-size";
      public const string H6FontStyle = "styles-headings.h6-font-style";
      public const string H6FontWeight = "styles-headings.h6-font-weight";
      public const string H6MarginBottom = "styles-headings.h6-margin-bottom";
      public const string H6MarginLeft = "styles-headings.h6-margin-left";
      public const string H6MarginRight = "styles-headings.h6-margin-right";
      public const string H6MarginTop = "styles-headings.h6-margin-top";
      public const string H6TextDecoration = "styles-headings.h6-text-decoration";
   }
}
