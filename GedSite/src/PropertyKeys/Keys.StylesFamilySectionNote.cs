/*
 * Holds string constants for the section-note style group; each value is
 * 'styles-family-section-note', a dot and a hyphenated name. Being internal and const, the strings
 * can be referred to only inside this assembly and are copied into each use when compiled, so a
 * changed value takes effect everywhere on the next build.
 */
namespace PropertyKeys
{
   internal static class StylesFamilySectionNote
   {
      public const string BackgroundColor = "styles-family-section-note.background-color";
      public const string BackgroundImage = "styles-family-section-note.background-image";
      public const string BorderColor = "styles-family-section-note.border-color";
      public const string BorderStyle = "styles-family-section-note.border-style";
      public const string BorderWidth = "styles-family-section-note.border-width";
      public const string BoxShadow = "styles-family-section-note.box-shadow";
      public const string Color = "styles-family-section-note.color";
      public const string FontFamily = "styles-family-section-note.font-family";
      public const string FontSize = "styles-family-section-note.font-size";
      public const string FontStyle = "styles-family-section-note.font-style";
      public const string FontWeight = "styles-family-section-note.font-weight";
      public const string LineHeight = "styles-family-section-note.line-height";
      public const string MarginBottom = "styles-family-section-note.margin-bottom";
      public const string MarginLeft = "styles-family-section-note.margin-left";
      public const string MarginRight = "styles-family-section-note.margin-right";
      public const string MarginTop = "styles-family-section-note.margin-top";
      /// <summary>
      /// Other and Selector are the only members whose suffixes are not CSS property names; the
      /// other twenty-two, from 'background-color' to 'text-indent', spell CSS properties with
      /// their hyphens.
      /// </summary>
      public const string Other = "styles-family-section-note.other";
      public const string PaddingBottom = "styles-family-section-note.padding-bottom";
      public const string PaddingLeft = "styles-family-section-note.padding-left";
      public const string PaddingRight = "styles-family-section-note.padding-right";
      public const string PaddingTop = "styles-family-section-note.padding-top";
      public const string Selector = "styles-family-section-note.selector";
      public const string TextAlign = "styles-family-section-note.text-align";
      public const string TextIndent = "styles-family-section-note.text-indent";
   }
}
