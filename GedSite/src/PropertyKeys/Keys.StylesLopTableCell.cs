/*
 * String constants for the StylesLopTableCell group, each value being 'styles-lop-table-cell.' and
 * a hyphenated setting name; its twenty-three suffixes are the same as those of
 * StylesLopTableHeading.
 */
namespace PropertyKeys
{
   /// <summary>
   /// 'styles-lop-table-cell' begins both 'styles-lop-table-cell-centered' and
   /// 'styles-lop-table-cell-right', so keys of those classes are told apart from these only by
   /// what precedes the dot.
   /// </summary>
   internal static class StylesLopTableCell
   {
      public const string BackgroundColor = "styles-lop-table-cell.background-color";
      public const string BackgroundImage = "styles-lop-table-cell.background-image";
      public const string BorderColor = "styles-lop-table-cell.border-color";
      public const string BorderStyle = "styles-lop-table-cell.border-style";
      public const string BorderWidth = "styles-lop-table-cell.border-width";
      public const string BoxShadow = "styles-lop-table-cell.box-shadow";
      public const string Color = "styles-lop-table-cell.color";
      public const string FontFamily = "styles-lop-table-cell.font-family";
      public const string FontSize = "styles-lop-table-cell.font-size";
      public const string FontStyle = "styles-lop-table-cell.font-style";
      public const string FontWeight = "styles-lop-table-cell.font-weight";
      public const string MarginBottom = "styles-lop-table-cell.margin-bottom";
      public const string MarginLeft = "styles-lop-table-cell.margin-left";
      public const string MarginRight = "styles-lop-table-cell.margin-right";
      public const string MarginTop = "styles-lop-table-cell.margin-top";
      public const string Other = "styles-lop-table-cell.other";
      public const string PaddingBottom = "styles-lop-table-cell.padding-bottom";
      public const string PaddingLeft = "styles-lop-table-cell.padding-left";
      public const string PaddingRight = "styles-lop-table-cell.padding-right";
      public const string PaddingTop = "styles-lop-table-cell.padding-top";
      public const string Selector = "styles-lop-table-cell.selector";
      public const string TextAlign = "styles-lop-table-cell.text-align";
      /// <summary>
      /// VerticalAlign appears in this class and StylesLopTableHeading but not in StylesLopTable,
      /// which has BorderCollapse in its place.
      /// </summary>
      public const string VerticalAlign = "styles-lop-table-cell.vertical-align";
   }
}
