/*
 * String constants for the StylesLopTableHeading group, each value being
 * 'styles-lop-table-heading.' and a hyphenated name; the twenty-three suffixes are the same as
 * StylesLopTableCell's, so Color here is 'styles-lop-table-heading.color' where the cell class has
 * 'styles-lop-table-cell.color'.
 */
namespace PropertyKeys
{
   /// <summary>
   /// Like the cell class it has VerticalAlign rather than BorderCollapse, and its BackgroundImage,
   /// BoxShadow and the four margin and padding keys mirror the cell keys one for one.
   /// </summary>
   internal static class StylesLopTableHeading
   {
      public const string BackgroundColor = "styles-lop-table-heading.background-color";
      public const string BackgroundImage = "styles-lop-table-heading.background-image";
      public const string BorderColor = "styles-lop-table-heading.border-color";
      public const string BorderStyle = "styles-lop-table-heading.border-style";
      public const string BorderWidth = "styles-lop-table-heading.border-width";
      public const string BoxShadow = "styles-lop-table-heading.box-shadow";
      public const string Color = "styles-lop-table-heading.color";
      public const string FontFamily = "styles-lop-table-heading.font-family";
      public const string FontSize = "styles-lop-table-heading.font-size";
      public const string FontStyle = "styles-lop-table-heading.font-style";
      public const string FontWeight = "styles-lop-table-heading.font-weight";
      public const string MarginBottom = "styles-lop-table-heading.margin-bottom";
      public const string MarginLeft = "styles-lop-table-heading.margin-left";
      public const string MarginRight = "styles-lop-table-heading.margin-right";
      public const string MarginTop = "styles-lop-table-heading.margin-top";
      /// <summary>
      /// Other and Selector are the two suffixes here that are not CSS property names.
      /// </summary>
      public const string Other = "styles-lop-table-heading.other";
      public const string PaddingBottom = "styles-lop-table-heading.padding-bottom";
      public const string PaddingLeft = "styles-lop-table-heading.padding-left";
      public const string PaddingRight = "styles-lop-table-heading.padding-right";
      public const string PaddingTop = "styles-lop-table-heading.padding-top";
      public const string Selector = "styles-lop-table-heading.selector";
      public const string TextAlign = "styles-lop-table-heading.text-align";
      public const string VerticalAlign = "styles-lop-table-heading.vertical-align";
   }
}
