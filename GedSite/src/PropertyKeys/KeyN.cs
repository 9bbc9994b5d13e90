/*
 * Defines the property keys for theme, Tmg, user-item, user-style and wizard settings as string
 * constants, with one internal static class per group. Except for two constants in
 * WizardChartType, each value has the form group.name, where group is the kebab-case form of the
 * class name, as in ThemeChart.SpouseTextColor giving "theme-chart.spouse-text-color". The classes
 * hold no state and no methods. Because the members are const, the compiler copies each string
 * into every place that reads it, so a changed value only reaches code that is rebuilt. Classes
 * and members are sorted by name in ordinal order, which puts a 10 directly after its 1.
 */
using System;

namespace PropertyKeys
{
   /// <summary>
   /// Ten numbered accents, each with a background, border and text key, for thirty constants in
   /// all. The number follows "ac" with no hyphen, so accent 7's text key is
   /// "theme-accent.ac7-text-color". Code that builds these keys from a number must produce "ac" +
   /// n + "-text-color", not the hyphenated "-n" form that UserStyle uses.
   /// </summary>
   internal static class ThemeAccent
   {
      public const string Ac1BackgroundColor = "theme-accent.ac1-background-color";
      public const string Ac1BorderColor = "theme-accent.ac1-border-color";
      public const string Ac1TextColor = "theme-accent.ac1-text-color";
      /// <summary>
      /// Accent 10 sits here rather than at the end because ordinal sorting compares "Ac10" with
      /// "Ac2" character by character, and "1" comes before "2". The order has no effect on the
      /// values, only on where a reader finds them.
      /// </summary>
      public const string Ac10BackgroundColor = "theme-accent.ac10-background-color";
      public const string Ac10BorderColor = "theme-accent.ac10-border-color";
      public const string Ac10TextColor = "theme-accent.ac10-text-color";
      public const string Ac2BackgroundColor = "theme-accent.ac2-background-color";
      public const string Ac2BorderColor = "theme-accent.ac2-border-color";
      public const string Ac2TextColor = "theme-accent.ac2-text-color";
      public const string Ac3BackgroundColor = "theme-accent.ac3-background-color";
      public const string Ac3BorderColor = "theme-accent.ac3-border-color";
      public const string Ac3TextColor = "theme-accent.ac3-text-color";
      public const string Ac4BackgroundColor = "theme-accent.ac4-background-color";
      public const string Ac4BorderColor = "theme-accent.ac4-border-color";
      public const string Ac4TextColor = "theme-accent.ac4-text-color";
      public const string Ac5BackgroundColor = "theme-accent.ac5-background-color";
      public const string Ac5BorderColor = "theme-accent.ac5-border-color";
      public const string Ac5TextColor = "theme-accent.ac5-text-color";
      public const string Ac6BackgroundColor = "theme-accent.ac6-background-color";
      public const string Ac6BorderColor = "theme-accent.ac6-border-color";
      public const string Ac6TextColor = "theme-accent.ac6-text-color";
      public const string Ac7BackgroundColor = "theme-accent.ac7-background-color";
      public const string Ac7BorderColor = "theme-accent.ac7-border-color";
      public const string Ac7TextColor = "theme-accent.ac7-text-color";
      public const string Ac8BackgroundColor = "theme-accent.ac8-background-color";
      public const string Ac8BorderColor = "theme-accent.ac8-border-color";
      public const string Ac8TextColor = "theme-accent.ac8-text-color";
      public const string Ac9BackgroundColor = "theme-accent.ac9-background-color";
      public const string Ac9BorderColor = "theme-accent.ac9-border-color";
      public const string Ac9TextColor = "theme-accent.ac9-text-color";
   }

   /// <summary>
   /// The group segment is "backcolor" as a single word, matching the single capitalised word in
   /// the class name, so a key reads "theme-backcolor.link-color" and not "theme-back-color".
   /// Container, content, extra, footer, header, page and sidebar each pair a background-color key
   /// with a background-image key under the same area name. The image container instead has
   /// background, border and text color keys.
   /// </summary>
   internal static class ThemeBackcolor
   {
      public const string ActiveColor = "theme-backcolor.active-color";
      public const string BorderColor = "theme-backcolor.border-color";
      public const string ButtonBackgroundColor = "theme-backcolor.button-background-color";
      public const string ButtonBackgroundHoverColor = "theme-backcolor.button-background-hover-color";
      public const string ButtonTextColor = "theme-backcolor.button-text-color";
      public const string ButtonTextHoverColor = "theme-backcolor.button-text-hover-color";
      public const string ContainerBackgroundColor = "theme-backcolor.container-background-color";
      public const string ContainerBackgroundImage = "theme-backcolor.container-background-image";
      public const string ContentBackgroundColor = "theme-backcolor.content-background-color";
      public const string ContentBackgroundImage = "theme-backcolor.content-background-image";
      public const string ExtraBackgroundColor = "theme-backcolor.extra-background-color";
      public const string ExtraBackgroundImage = "theme-backcolor.extra-background-image";
      public const string FooterBackgroundColor = "theme-backcolor.footer-background-color";
      public const string FooterBackgroundImage = "theme-backcolor.footer-background-image";
      public const string HeaderBackgroundColor = "theme-backcolor.header-background-color";
      public const string HeaderBackgroundImage = "theme-backcolor.header-background-image";
      public const string HeadingTextColor = "theme-backcolor.heading-text-color";
      public const string HighlightBackgroundColor = "theme-backcolor.highlight-background-color";
      public const string HoverColor = "theme-backcolor.hover-color";
      public const string ImageContainerBackgroundColor = "theme-backcolor.image-container-background-color";
      public const string ImageContainerBorderColor = "theme-backcolor.image-container-border-color";
      public const string ImageContainerTextColor = "theme-backcolor.image-container-text-color";
      public const string LightBorderColor = "theme-backcolor.light-border-color";
      public const string LightTextColor = "theme-backcolor.light-text-color";
      public const string LinkColor = "theme-backcolor.link-color";
      public const string PageBackgroundColor = "theme-backcolor.page-background-color";
      public const string PageBackgroundImage = "theme-backcolor.page-background-image";
      public const string SidebarBackgroundColor = "theme-backcolor.sidebar-background-color";
      public const string SidebarBackgroundImage = "theme-backcolor.sidebar-background-image";
      public const string TextColor = "theme-backcolor.text-color";
      public const string VisitedColor = "theme-backcolor.visited-color";
   }

   /// <summary>
   /// ThemeBodyText, ThemeHeadingText and ThemeSansSerifText define the same five names with the
   /// same suffixes: font-family, font-style, font-weight, text-align and text-decoration. Only the
   /// group prefix differs, so swapping the prefix on one key gives the matching key in another of
   /// these groups.
   /// </summary>
   internal static class ThemeBodyText
   {
      public const string FontFamily = "theme-body-text.font-family";
      public const string FontStyle = "theme-body-text.font-style";
      public const string FontWeight = "theme-body-text.font-weight";
      public const string TextAlign = "theme-body-text.text-align";
      public const string TextDecoration = "theme-body-text.text-decoration";
   }

   /// <summary>
   /// Six kinds of chart box (duplicate, female, male, spouse, subject and unknown) each get a
   /// background, border and text key, eighteen in all. The remaining six keys (background, border,
   /// connector, control, control hover and text) carry no kind in their name. Swapping the kind
   /// word, as from "theme-chart.male-border-color" to "theme-chart.female-border-color", moves
   /// between the triples.
   /// </summary>
   internal static class ThemeChart
   {
      public const string BackgroundColor = "theme-chart.background-color";
      public const string BorderColor = "theme-chart.border-color";
      public const string ConnectorColor = "theme-chart.connector-color";
      public const string ControlColor = "theme-chart.control-color";
      public const string ControlHoverColor = "theme-chart.control-hover-color";
      public const string DuplicateBackgroundColor = "theme-chart.duplicate-background-color";
      public const string DuplicateBorderColor = "theme-chart.duplicate-border-color";
      public const string DuplicateTextColor = "theme-chart.duplicate-text-color";
      public const string FemaleBackgroundColor = "theme-chart.female-background-color";
      public const string FemaleBorderColor = "theme-chart.female-border-color";
      public const string FemaleTextColor = "theme-chart.female-text-color";
      public const string MaleBackgroundColor = "theme-chart.male-background-color";
      public const string MaleBorderColor = "theme-chart.male-border-color";
      public const string MaleTextColor = "theme-chart.male-text-color";
      public const string SpouseBackgroundColor = "theme-chart.spouse-background-color";
      public const string SpouseBorderColor = "theme-chart.spouse-border-color";
      public const string SpouseTextColor = "theme-chart.spouse-text-color";
      public const string SubjectBackgroundColor = "theme-chart.subject-background-color";
      public const string SubjectBorderColor = "theme-chart.subject-border-color";
      public const string SubjectTextColor = "theme-chart.subject-text-color";
      public const string TextColor = "theme-chart.text-color";
      public const string UnknownBackgroundColor = "theme-chart.unknown-background-color";
      public const string UnknownBorderColor = "theme-chart.unknown-border-color";
      public const string UnknownTextColor = "theme-chart.unknown-text-color";
   }

   /// <summary>
   /// A group with one key, whose group segment and name both read credit: "theme-credit.credit".
   /// </summary>
   internal static class ThemeCredit
   {
      public const string Credit = "theme-credit.credit";
   }

   internal static class ThemeHeadingText
   {
      public const string FontFamily = "theme-heading-text.font-family";
      public const string FontStyle = "theme-heading-text.font-style";
      public const string FontWeight = "theme-heading-text.font-weight";
      public const string TextAlign = "theme-heading-text.text-align";
      public const string TextDecoration = "theme-heading-text.text-decoration";
   }

   /// <summary>
   /// Item and subitem keys follow one pattern, part then state, and the normal look has no state
   /// word, as in "theme-menu.item-text-color" beside "theme-menu.item-text-rollover-color". The
   /// two sets differ: items have accent, accent-rollover and border-rollover keys, and subitems
   /// have none of these. Replacing "item" with "subitem" in those three names therefore gives no
   /// constant here. The two menu-level keys cover the menu's own background and border.
   /// </summary>
   internal static class ThemeMenu
   {
      public const string ItemAccentColor = "theme-menu.item-accent-color";
      public const string ItemAccentRolloverColor = "theme-menu.item-accent-rollover-color";
      public const string ItemBackgroundColor = "theme-menu.item-background-color";
      public const string ItemBackgroundDisabledColor = "theme-menu.item-background-disabled-color";
      public const string ItemBackgroundRolloverColor = "theme-menu.item-background-rollover-color";
      public const string ItemBorderColor = "theme-menu.item-border-color";
      public const string ItemBorderDisabledColor = "theme-menu.item-border-disabled-color";
      public const string ItemBorderRolloverColor = "theme-menu.item-border-rollover-color";
      public const string ItemTextColor = "theme-menu.item-text-color";
      public const string ItemTextDisabledColor = "theme-menu.item-text-disabled-color";
      public const string ItemTextRolloverColor = "theme-menu.item-text-rollover-color";
      public const string MenuBackgroundColor = "theme-menu.menu-background-color";
      public const string MenuBorderColor = "theme-menu.menu-border-color";
      public const string SubitemBackgroundColor = "theme-menu.subitem-background-color";
      public const string SubitemBackgroundDisabledColor = "theme-menu.subitem-background-disabled-color";
      public const string SubitemBackgroundRolloverColor = "theme-menu.subitem-background-rollover-color";
      public const string SubitemBorderColor = "theme-menu.subitem-border-color";
      public const string SubitemBorderDisabledColor = "theme-menu.subitem-border-disabled-color";
      public const string SubitemTextColor = "theme-menu.subitem-text-color";
      public const string SubitemTextDisabledColor = "theme-menu.subitem-text-disabled-color";
      public const string SubitemTextRolloverColor = "theme-menu.subitem-text-rollover-color";
   }

   internal static class ThemeSansSerifText
   {
      public const string FontFamily = "theme-sans-serif-text.font-family";
      public const string FontStyle = "theme-sans-serif-text.font-style";
      public const string FontWeight = "theme-sans-serif-text.font-weight";
      public const string TextAlign = "theme-sans-serif-text.text-align";
      public const string TextDecoration = "theme-sans-serif-text.text-decoration";
   }

   /// <summary>
   /// Seven slideshow keys. Thumbnails have a normal and an active border color, and controls have
   /// a normal and a hover color, the same control pair that ThemeChart uses.
   /// </summary>
   internal static class ThemeSlideshow
   {
      public const string ActiveThumbBorderColor = "theme-slideshow.active-thumb-border-color";
      public const string BackgroundColor = "theme-slideshow.background-color";
      public const string BorderColor = "theme-slideshow.border-color";
      public const string ControlColor = "theme-slideshow.control-color";
      public const string ControlHoverColor = "theme-slideshow.control-hover-color";
      public const string TextColor = "theme-slideshow.text-color";
      public const string ThumbBorderColor = "theme-slideshow.thumb-border-color";
   }

   /// <summary>
   /// Ten place levels use "l" plus the level number with no hyphen, so level 10 is
   /// "tmg.place-l10". Like the accents, they sort as l1, l10, l2 and onward.
   /// </summary>
   internal static class Tmg
   {
      public const string DoubleExcluded = "tmg.double-excluded";
      public const string ExcludedCitations = "tmg.excluded-citations";
      public const string PlaceL1 = "tmg.place-l1";
      public const string PlaceL10 = "tmg.place-l10";
      public const string PlaceL2 = "tmg.place-l2";
      public const string PlaceL3 = "tmg.place-l3";
      public const string PlaceL4 = "tmg.place-l4";
      public const string PlaceL5 = "tmg.place-l5";
      public const string PlaceL6 = "tmg.place-l6";
      public const string PlaceL7 = "tmg.place-l7";
      public const string PlaceL8 = "tmg.place-l8";
      public const string PlaceL9 = "tmg.place-l9";
      public const string ShortFootnoteSurnameOnly = "tmg.short-footnote-surname-only";
      public const string SingleExcluded = "tmg.single-excluded";
      public const string SourceTemplate = "tmg.source-template";
      public const string Subtitle = "tmg.subtitle";
      public const string SubtitleMemo = "tmg.subtitle-memo";
      public const string SubtitlePlaces = "tmg.subtitle-places";
      public const string SubtitleSources = "tmg.subtitle-sources";
      public const string SuppressMemo = "tmg.suppress-memo";
      public const string SuppressPrimaryNameMemo = "tmg.suppress-primary-name-memo";
      public const string UsePlaceStyle = "tmg.use-place-style";
   }

   internal static class UserItems
   {
      /// <summary>
      /// The trailing underscore is needed because C# forbids a member with the same name as its
      /// enclosing type. The key itself has no underscore and repeats the group name:
      /// "user-items.user-items".
      /// </summary>
      public const string UserItems_ = "user-items.user-items";
   }

   /// <summary>
   /// Ten numbered selector keys and ten numbered parameters keys. Unlike the accent and place
   /// keys, a hyphen separates the number, as in Selector3 giving "user-style.selector-3". The n-th
   /// selector key and the n-th parameters key end in the same number n, from 1 to 10.
   /// </summary>
   internal static class UserStyle
   {
      public const string Parameters1 = "user-style.parameters-1";
      public const string Parameters10 = "user-style.parameters-10";
      public const string Parameters2 = "user-style.parameters-2";
      public const string Parameters3 = "user-style.parameters-3";
      public const string Parameters4 = "user-style.parameters-4";
      public const string Parameters5 = "user-style.parameters-5";
      public const string Parameters6 = "user-style.parameters-6";
      public const string Parameters7 = "user-style.parameters-7";
      public const string Parameters8 = "user-style.parameters-8";
      public const string Parameters9 = "user-style.parameters-9";
      public const string Selector1 = "user-style.selector-1";
      public const string Selector10 = "user-style.selector-10";
      public const string Selector2 = "user-style.selector-2";
      public const string Selector3 = "user-style.selector-3";
      public const string Selector4 = "user-style.selector-4";
      public const string Selector5 = "user-style.selector-5";
      public const string Selector6 = "user-style.selector-6";
      public const string Selector7 = "user-style.selector-7";
      public const string Selector8 = "user-style.selector-8";
      public const string Selector9 = "user-style.selector-9";
   }

   /// <summary>
   /// WizardChartDescendantOptions and WizardChartPedigreeOptions each hold one key with the same
   /// name, include-images; only the group prefix tells them apart.
   /// </summary>
   internal static class WizardChartDescendantOptions
   {
      public const string IncludeImages = "wizard-chart-descendant-options.include-images";
   }

   internal static class WizardChartPedigreeOptions
   {
      public const string IncludeImages = "wizard-chart-pedigree-options.include-images";
   }

   internal static class WizardChartType
   {
      public const string Type = "wizard-chart-type.type";
      /// <summary>
      /// Type_Box and Type_Indented are the only constants in this file with no group prefix and no
      /// dot. Their values are the bare words "box" and "indented", not keys of the group.name
      /// form, and the underscore in their names ties them to Type above.
      /// </summary>
      public const string Type_Box = "box";
      public const string Type_Indented = "indented";
   }

   internal static class WizardConfirm
   {
      /// <summary>
      /// Two keys, cancel and done. The done key shares its last word with UI.ButtonDone, but the
      /// two strings differ in their group prefix.
      /// </summary>
      public const string Cancel = "wizard-confirm.cancel";
      public const string Done = "wizard-confirm.done";
   }
}
