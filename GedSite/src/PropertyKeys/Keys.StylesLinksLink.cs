/*
 * String constants for the link state, each value beginning 'styles-links-link.' and ending in one
 * of the nine suffixes also used by StylesLinksActive and StylesLinksHover.
 */
namespace PropertyKeys
{
   internal static class StylesLinksLink
   {
      public const string BackgroundColor = "styles-links-link.background-color";
      public const string Color = "styles-links-link.color";
      public const string FontFamily = "styles-links-link.font-family";
      public const string FontSize = "styles-links-link.font-size";
      public const string FontStyle = "styles-links-link.font-style";
      public const string FontWeight = "styles-links-link.font-weight";
      public const string Other = "styles-links-link.other";
      public const string Selector = "styles-links-link.selector";
      public const string TextDecoration = "styles-links-link.text-decoration";
   }
}
