/*
 * String constants for the visited link state under the prefix 'styles-links-visited.'; this class
 * declares eight keys, the nine of the other link classes less 'background-color'.
 */
namespace PropertyKeys
{
   internal static class StylesLinksVisited
   {
      public const string Color = "styles-links-visited.color";
      public const string FontFamily = "styles-links-visited.font-family";
      public const string FontSize = "styles-links-visited.font-size";
      public const string FontStyle = "styles-links-visited.font-style";
      public const string FontWeight = "styles-links-visited.font-weight";
      public const string Other = "styles-links-visited.other";
      public const string Selector = "styles-links-visited.selector";
      public const string TextDecoration = "styles-links-visited.text-decoration";
   }
}
