/*
 * Defines named string constants for one style group; each value is the prefix
 * 'styles-family-explorer', a dot, and a hyphenated setting name. The members are const, so each
 * use is replaced by its literal string at compile time: renaming a member leaves every value
 * unchanged, while editing a value changes the string every caller passes.
 */
namespace PropertyKeys
{
   /// <summary>
   /// Members are kept in alphabetical order, and each member name is its suffix in Pascal case, so
   /// MaleBorderColor holds 'styles-family-explorer.male-border-color'; following the same pattern
   /// keeps a new key easy to find and to derive.
   /// </summary>
   internal static class StylesFamilyExplorer
   {
      public const string ActiveColor = "styles-family-explorer.active-color";
      public const string BackgroundColor = "styles-family-explorer.background-color";
      public const string BorderColor = "styles-family-explorer.border-color";
      public const string ButtonBackgroundColor = "styles-family-explorer.button-background-color";
      public const string ButtonBackgroundHoverColor = "styles-family-explorer.button-background-hover-color";
      public const string ButtonTextColor = "styles-family-explorer.button-text-color";
      public const string ButtonTextHoverColor = "styles-family-explorer.button-text-hover-color";
      public const string Clear = "styles-family-explorer.clear";
      public const string ConnectorColor = "styles-family-explorer.connector-color";
      /// <summary>
      /// The Female and Male groups declare the same three settings, background, border and text
      /// colour, and their suffixes differ only in starting with 'female-' or 'male-'.
      /// </summary>
      public const string FemaleBackgroundColor = "styles-family-explorer.female-background-color";
      public const string FemaleBorderColor = "styles-family-explorer.female-border-color";
      public const string FemaleTextColor = "styles-family-explorer.female-text-color";
      public const string Float = "styles-family-explorer.float";
      public const string HoverColor = "styles-family-explorer.hover-color";
      public const string HoverTextDecoration = "styles-family-explorer.hover-text-decoration";
      public const string IconsSubtitle = "styles-family-explorer.icons-subtitle";
      public const string LinkColor = "styles-family-explorer.link-color";
      public const string LinksSubtitle = "styles-family-explorer.links-subtitle";
      public const string ListBackgroundColor = "styles-family-explorer.list-background-color";
      public const string ListBorderColor = "styles-family-explorer.list-border-color";
      public const string ListTextColor = "styles-family-explorer.list-text-color";
      public const string ListTitleBackgroundColor = "styles-family-explorer.list-title-background-color";
      public const string ListTitleTextColor = "styles-family-explorer.list-title-text-color";
      public const string MaleBackgroundColor = "styles-family-explorer.male-background-color";
      public const string MaleBorderColor = "styles-family-explorer.male-border-color";
      public const string MaleTextColor = "styles-family-explorer.male-text-color";
      /// <summary>
      /// ShowBoxIcons and ShowListIcons share the prefix of the colour keys, so nothing in a key
      /// string tells which settings hold colours and which hold other values.
      /// </summary>
      public const string ShowBoxIcons = "styles-family-explorer.show-box-icons";
      public const string ShowListIcons = "styles-family-explorer.show-list-icons";
      public const string TextDecoration = "styles-family-explorer.text-decoration";
      public const string VisitedColor = "styles-family-explorer.visited-color";
   }
}
