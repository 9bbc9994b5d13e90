/*
 * String constants for the StylesLopTable group, each 'styles-lop-table.' followed by a hyphenated
 * setting name covering background, border, shadow, colour, font, margin, padding and alignment.
 */
namespace PropertyKeys
{
   /// <summary>
   /// The prefix 'styles-lop-table' is also the start of the cell, cell-centered, cell-right and
   /// heading prefixes, so only the dot after 'table' marks a key as belonging to this class; for
   /// example 'styles-lop-table-cell.color' is not one of its keys.
   /// </summary>
   internal static class StylesLopTable
   {
      public const string BackgroundColor = "styles-lop-table.background-color";
      public const string BackgroundImage = "styles-lop-table.background-image";
      /// <summary>
      /// BorderCollapse is the one suffix here that StylesLopTableCell and StylesLopTableHeading do
      /// not declare; they have VerticalAlign instead.
      /// </summary>
      public const string BorderCollapse = "styles-lop-table.border-collapse";
      public const string BorderColor = "styles-lop-table.border-color";
      public const string BorderStyle = "styles-lop-table.border-style";
      public const string BorderWidth = "styles-lop-table.border-width";
      public const string BoxShadow = "styles-lop-table.box-shadow";
      public const string Color = "styles-lop-table.color";
      public const string FontFamily = "styles-lop-table.font-family";
      public const string FontSize = "styles-lop-table.font-size";
      public const string FontStyle = "styles-lop-table.font-style";
      public const string FontWeight = "styles-lop-table.font-weight";
      public const string MarginBottom = "styles-lop-table.margin-bottom";
      public const string MarginLeft = "styles-lop-table.margin-left";
      public const string MarginRight = "styles-lop-table.margin-right";
      public const string MarginTop = "styles-lop-table.margin-top";
      public const string Other = "styles-lop-table.other";
      public const string PaddingBottom = "styles-lop-table.padding-bottom";
      public const string PaddingLeft = "styles-lop-table.padding-left";
      public const string PaddingRight = "styles-lop-table.padding-right";
      public const string PaddingTop = "styles-lop-table.padding-top";
      public const string Selector = "styles-lop-table.selector";
      public const string TextAlign = "styles-lop-table.text-align";
   }
}
