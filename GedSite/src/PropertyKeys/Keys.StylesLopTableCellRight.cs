/*
 * Two string constants under 'styles-lop-table-cell-right.': Selector and TextAlign, the same pair
 * as the centred cell class.
 */
namespace PropertyKeys
{
   internal static class StylesLopTableCellRight
   {
      public const string Selector = "styles-lop-table-cell-right.selector";
      public const string TextAlign = "styles-lop-table-cell-right.text-align";
   }
}
