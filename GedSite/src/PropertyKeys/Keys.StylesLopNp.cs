/*
 * Three string constants under 'styles-lop-np.': a border colour, a top border width and a
 * selector.
 */
namespace PropertyKeys
{
   internal static class StylesLopNp
   {
      public const string BorderColor = "styles-lop-np.border-color";
      public const string BorderTopWidth = "styles-lop-np.border-top-width";
      public const string Selector = "styles-lop-np.selector";
   }
}
