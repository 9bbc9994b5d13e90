/*
 * String constants for the active-link style group, each 'styles-links-active.' plus a setting
 * name; StylesLinksHover and StylesLinksLink declare the same nine suffixes under their own
 * prefixes.
 */
namespace PropertyKeys
{
   internal static class StylesLinksActive
   {
      public const string BackgroundColor = "styles-links-active.background-color";
      public const string Color = "styles-links-active.color";
      public const string FontFamily = "styles-links-active.font-family";
      public const string FontSize = "styles-links-active.font-size";
      public const string FontStyle = "styles-links-active.font-style";
      public const string FontWeight = "styles-links-active.font-weight";
      public const string Other = "styles-links-active.other";
      public const string Selector = "styles-links-active.selector";
      public const string TextDecoration = "styles-links-active.text-decoration";
   }
}
