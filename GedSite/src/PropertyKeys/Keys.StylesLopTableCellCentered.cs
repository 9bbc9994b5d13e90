/*
 * Two string constants, a selector and a text alignment, under 'styles-lop-table-cell-centered.'.
 */
namespace PropertyKeys
{
   internal static class StylesLopTableCellCentered
   {
      public const string Selector = "styles-lop-table-cell-centered.selector";
      public const string TextAlign = "styles-lop-table-cell-centered.text-align";
   }
}
