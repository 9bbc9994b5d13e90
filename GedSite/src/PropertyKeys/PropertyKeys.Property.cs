/*
 * Defines property key strings that carry no dotted group prefix, unlike the other key classes,
 * and lists next to many keys the option strings that key accepts. An option constant is named
 * after its key plus an underscore and suffix, and holds a bare lowercase word. The same word
 * recurs under several keys: "inherit" appears for every CSS key except CssImageAlignment, and
 * "left" for five of them, so an option string alone cannot tell which key it belongs to. Every
 * member is a const string, so callers embed the text when compiled and must be rebuilt after a
 * value changes.
 */
namespace PropertyKeys
{
    static class Property
    {
        /// <summary>
        /// The first six keys are hyphenated lowercase names with no option constants beside them,
        /// so nothing here limits the values they hold.
        /// </summary>
        public const string AccentItemsList = "accent-items-list";
        public const string CitationRepositories = "citation-repositories";
        public const string CriteriaTree = "criteria-tree";
        public const string CriteriaTreeCitations = "criteria-tree-citations";
        public const string CriteriaTreeEvents = "criteria-tree-events";
        public const string CriteriaTreeNames = "criteria-tree-names";
        /// <summary>
        /// The css- keys start here; each is "css-" plus a hyphenated word, and its options follow
        /// directly, with the inherit option first in most groups.
        /// </summary>
        public const string CssBorderCollapse = "css-border-collapse";
        public const string CssBorderCollapse_Inherit = "inherit";
        public const string CssBorderCollapse_Collapse = "collapse";
        public const string CssBorderCollapse_Separate = "separate";
        /// <summary>
        /// Ten border style options, inherit and none through outset, each a single lowercase word
        /// with no hyphen.
        /// </summary>
        public const string CssBorderStyle = "css-border-style";
        public const string CssBorderStyle_Inherit = "inherit";
        public const string CssBorderStyle_None = "none";
        public const string CssBorderStyle_Solid = "solid";
        public const string CssBorderStyle_Dotted = "dotted";
        public const string CssBorderStyle_Dashed = "dashed";
        public const string CssBorderStyle_Double = "double";
        public const string CssBorderStyle_Groove = "groove";
        public const string CssBorderStyle_Ridge = "ridge";
        public const string CssBorderStyle_Inset = "inset";
        public const string CssBorderStyle_Outset = "outset";
        /// <summary>
        /// Clear takes inherit, none, left, right or both; left and right repeat the strings used
        /// by CssFloat and CssTextAlign.
        /// </summary>
        public const string CssClear = "css-clear";
        public const string CssClear_Inherit = "inherit";
        public const string CssClear_None = "none";
        public const string CssClear_Left = "left";
        public const string CssClear_Right = "right";
        public const string CssClear_Both = "both";
        /// <summary>
        /// CssDisplay has seventeen options: inherit, none, block, flex, inline, inline-block,
        /// list-item, table, inline-table and eight values starting with "table-".
        /// </summary>
        public const string CssDisplay = "css-display";
        public const string CssDisplay_Inherit = "inherit";
        public const string CssDisplay_None = "none";
        public const string CssDisplay_Block = "block";
        public const string CssDisplay_Flex = "flex";
        public const string CssDisplay_Inline = "inline";
        public const string CssDisplay_InlineBlock = "inline-block";
        public const string CssDisplay_ListItem = "list-item";
        public const string CssDisplay_Table = "table";
        public const string CssDisplay_InlineTable = "inline-table";
        public const string CssDisplay_TableRowGroup = "table-row-group";
        public const string CssDisplay_TableHeaderGroup = "table-header-group";
        public const string CssDisplay_TableFooterGroup = "table-footer-group";
        public const string CssDisplay_TableRow = "table-row";
        public const string CssDisplay_TableColumnGroup = "table-column-group";
        public const string CssDisplay_TableColumn = "table-column";
        public const string CssDisplay_TableCell = "table-cell";
        public const string CssDisplay_TableCaption = "table-caption";
        /// <summary>
        /// Flex direction pairs each axis word with a -reverse variant: column with column-reverse
        /// and row with row-reverse, plus inherit.
        /// </summary>
        public const string CssFlexDirection = "css-flex-direction";
        public const string CssFlexDirection_Inherit = "inherit";
        public const string CssFlexDirection_Column = "column";
        public const string CssFlexDirection_ColumnReverse = "column-reverse";
        public const string CssFlexDirection_Row = "row";
        public const string CssFlexDirection_RowReverse = "row-reverse";
        /// <summary>
        /// Flex wrap accepts inherit, no-wrap, wrap and wrap-reverse.
        /// </summary>
        public const string CssFlexWrap = "css-flex-wrap";
        public const string CssFlexWrap_Inherit = "inherit";
        public const string CssFlexWrap_NoWrap = "no-wrap";
        public const string CssFlexWrap_Wrap = "wrap";
        public const string CssFlexWrap_WrapReverse = "wrap-reverse";
        /// <summary>
        /// Float accepts inherit, none, left and right.
        /// </summary>
        public const string CssFloat = "css-float";
        public const string CssFloat_Inherit = "inherit";
        public const string CssFloat_None = "none";
        public const string CssFloat_Left = "left";
        public const string CssFloat_Right = "right";
        /// <summary>
        /// Font family options hold either one family or a list in a single string, separated by a
        /// comma and a space. For example CssFontFamily_Arial_Helvetica_SansSerif is "arial,
        /// helvetica, sans-serif"; splitting it on commas gives three parts, and the second and
        /// third begin with a space. Multi-word family names such as "times new roman" and "comic
        /// sans ms" are written without quotes. The constant names replace commas and spaces with
        /// underscores and the hyphen of sans-serif with "SansSerif".
        /// </summary>
        public const string CssFontFamily = "css-font-family";
        public const string CssFontFamily_Inherit = "inherit";
        public const string CssFontFamily_Arial = "arial";
        public const string CssFontFamily_Arial_Helvetica = "arial, helvetica";
        public const string CssFontFamily_Arial_Helvetica_SansSerif = "arial, helvetica, sans-serif";
        public const string CssFontFamily_Comic_Sans_Ms = "comic sans ms";
        public const string CssFontFamily_Courier = "courier";
        public const string CssFontFamily_Courier_New = "courier new";
        public const string CssFontFamily_Courier_New_Courier = "courier new, courier";
        public const string CssFontFamily_Cursive = "cursive";
        public const string CssFontFamily_Fantasy = "fantasy";
        public const string CssFontFamily_Georgia_Serif = "georgia, serif";
        public const string CssFontFamily_Helvetica = "helvetica";
        public const string CssFontFamily_Helvetica_Arial = "helvetica, arial";
        public const string CssFontFamily_Helvetica_Arial_SansSerif = "helvetica, arial, sans-serif";
        public const string CssFontFamily_Monospace = "monospace";
        public const string CssFontFamily_SansSerif = "sans-serif";
        public const string CssFontFamily_Serif = "serif";
        public const string CssFontFamily_Tahoma = "tahoma";
        public const string CssFontFamily_Times = "times";
        public const string CssFontFamily_Times_Serif = "times, serif";
        public const string CssFontFamily_Times_New_Roman = "times new roman";
        public const string CssFontFamily_Times_New_Roman_Serif = "times new roman, serif";
        public const string CssFontFamily_Trebuchet_Ms_SansSerif = "trebuchet ms, sans-serif";
        public const string CssFontFamily_Verdana = "verdana";
        public const string CssFontFamily_Verdana_SansSerif = "verdana, sans-serif";
        /// <summary>
        /// Font style accepts inherit, normal, italic and oblique.
        /// </summary>
        public const string CssFontStyle = "css-font-style";
        public const string CssFontStyle_Inherit = "inherit";
        public const string CssFontStyle_Normal = "normal";
        public const string CssFontStyle_Italic = "italic";
        public const string CssFontStyle_Oblique = "oblique";
        /// <summary>
        /// Font variant accepts inherit, normal and small-caps.
        /// </summary>
        public const string CssFontVariant = "css-font-variant";
        public const string CssFontVariant_Inherit = "inherit";
        public const string CssFontVariant_Normal = "normal";
        public const string CssFontVariant_SmallCaps = "small-caps";
        /// <summary>
        /// Font weight accepts keywords and nine numeric levels from 100 to 900; the levels are
        /// strings, so numeric use needs parsing, e.g. int.Parse(CssFontWeight_700) gives 700.
        /// </summary>
        public const string CssFontWeight = "css-font-weight";
        public const string CssFontWeight_Inherit = "inherit";
        public const string CssFontWeight_Normal = "normal";
        public const string CssFontWeight_Bold = "bold";
        public const string CssFontWeight_Bolder = "bolder";
        public const string CssFontWeight_Lighter = "lighter";
        public const string CssFontWeight_100 = "100";
        public const string CssFontWeight_200 = "200";
        public const string CssFontWeight_300 = "300";
        public const string CssFontWeight_400 = "400";
        public const string CssFontWeight_500 = "500";
        public const string CssFontWeight_600 = "600";
        public const string CssFontWeight_700 = "700";
        public const string CssFontWeight_800 = "800";
        public const string CssFontWeight_900 = "900";
        /// <summary>
        /// Image alignment options are inline, left, center and right; this group is the only css-
        /// key with no inherit entry.
        /// </summary>
        public const string CssImageAlignment = "css-image-alignment";
        public const string CssImageAlignment_Inline = "inline";
        public const string CssImageAlignment_Left = "left";
        public const string CssImageAlignment_Center = "center";
        public const string CssImageAlignment_Right = "right";
        /// <summary>
        /// Justify content lists nineteen options sorted by constant name rather than with inherit
        /// first. It includes the CSS-wide words initial, inherit, revert, revert-layer and unset.
        /// </summary>
        public const string CssJustifyContent = "css-justify-content";
        public const string CssJustifyContent_Center = "center";
        public const string CssJustifyContent_End = "end";
        public const string CssJustifyContent_FlexEnd = "flex-end";
        public const string CssJustifyContent_FlexStart = "flex-start";
        public const string CssJustifyContent_Inherit = "inherit";
        public const string CssJustifyContent_Initial = "initial";
        public const string CssJustifyContent_Left = "left";
        public const string CssJustifyContent_Normal = "normal";
        public const string CssJustifyContent_Revert = "revert";
        public const string CssJustifyContent_RevertLayer = "revert-layer";
        public const string CssJustifyContent_Right = "right";
        /// <summary>
        /// Two options contain a space, "safe center" and "unsafe center", so splitting a value on
        /// spaces would break them apart.
        /// </summary>
        public const string CssJustifyContent_Safe_Center = "safe center";
        public const string CssJustifyContent_SpaceAround = "space-around";
        public const string CssJustifyContent_SpaceBetween = "space-between";
        public const string CssJustifyContent_SpaceEvenly = "space-evenly";
        public const string CssJustifyContent_Start = "start";
        public const string CssJustifyContent_Stretch = "stretch";
        public const string CssJustifyContent_Unsafe_Center = "unsafe center";
        public const string CssJustifyContent_Unset = "unset";
        /// <summary>
        /// List style position accepts inherit, initial, inside and outside.
        /// </summary>
        public const string CssListStylePosition = "css-list-style-position";
        public const string CssListStylePosition_Inherit = "inherit";
        public const string CssListStylePosition_Initial = "initial";
        public const string CssListStylePosition_Inside = "inside";
        public const string CssListStylePosition_Outside = "outside";
        /// <summary>
        /// List style type has ten options: inherit, none, three bullet shapes and five numbering
        /// styles, roman and alpha each in lower and upper case.
        /// </summary>
        public const string CssListStyleType = "css-list-style-type";
        public const string CssListStyleType_Inherit = "inherit";
        public const string CssListStyleType_Disc = "disc";
        public const string CssListStyleType_Circle = "circle";
        public const string CssListStyleType_Square = "square";
        public const string CssListStyleType_Decimal = "decimal";
        public const string CssListStyleType_LowerRoman = "lower-roman";
        public const string CssListStyleType_UpperRoman = "upper-roman";
        public const string CssListStyleType_LowerAlpha = "lower-alpha";
        public const string CssListStyleType_UpperAlpha = "upper-alpha";
        public const string CssListStyleType_None = "none";
        /// <summary>
        /// Overflow accepts inherit, visible, hidden and auto.
        /// </summary>
        public const string CssOverflow = "css-overflow";
        public const string CssOverflow_Inherit = "inherit";
        public const string CssOverflow_Visible = "visible";
        public const string CssOverflow_Hidden = "hidden";
        public const string CssOverflow_Auto = "auto";
        /// <summary>
        /// Overflow wrap accepts inherit, anywhere, break-word and normal.
        /// </summary>
        public const string CssOverflowWrap = "css-overflow-wrap";
        public const string CssOverflowWrap_Inherit = "inherit";
        public const string CssOverflowWrap_Anywhere = "anywhere";
        public const string CssOverflowWrap_BreakWord = "break-word";
        public const string CssOverflowWrap_Normal = "normal";
        /// <summary>
        /// Text align accepts inherit, left, right, center and justify.
        /// </summary>
        public const string CssTextAlign = "css-text-align";
        public const string CssTextAlign_Inherit = "inherit";
        public const string CssTextAlign_Left = "left";
        public const string CssTextAlign_Right = "right";
        public const string CssTextAlign_Center = "center";
        public const string CssTextAlign_Justify = "justify";
        /// <summary>
        /// Text decoration accepts inherit, none, underline, overline and line-through.
        /// </summary>
        public const string CssTextDecoration = "css-text-decoration";
        public const string CssTextDecoration_Inherit = "inherit";
        public const string CssTextDecoration_None = "none";
        public const string CssTextDecoration_Underline = "underline";
        public const string CssTextDecoration_Overline = "overline";
        public const string CssTextDecoration_LineThrough = "line-through";
        /// <summary>
        /// Text transform accepts inherit, none, capitalize, uppercase and lowercase.
        /// </summary>
        public const string CssTextTransform = "css-text-transform";
        public const string CssTextTransform_Inherit = "inherit";
        public const string CssTextTransform_None = "none";
        public const string CssTextTransform_Capitalize = "capitalize";
        public const string CssTextTransform_Uppercase = "uppercase";
        public const string CssTextTransform_Lowercase = "lowercase";
        /// <summary>
        /// Vertical align has nine options, from inherit and baseline through text-top and
        /// text-bottom.
        /// </summary>
        public const string CssVerticalAlign = "css-vertical-align";
        public const string CssVerticalAlign_Inherit = "inherit";
        public const string CssVerticalAlign_Baseline = "baseline";
        public const string CssVerticalAlign_Sub = "sub";
        public const string CssVerticalAlign_Super = "super";
        public const string CssVerticalAlign_Top = "top";
        public const string CssVerticalAlign_Middle = "middle";
        public const string CssVerticalAlign_Bottom = "bottom";
        public const string CssVerticalAlign_TextTop = "text-top";
        public const string CssVerticalAlign_TextBottom = "text-bottom";
        /// <summary>
        /// White space accepts inherit, normal, nowrap and pre; nowrap is written as one word with
        /// no hyphen.
        /// </summary>
        public const string CssWhiteSpace = "css-white-space";
        public const string CssWhiteSpace_Inherit = "inherit";
        public const string CssWhiteSpace_Normal = "normal";
        public const string CssWhiteSpace_Nowrap = "nowrap";
        public const string CssWhiteSpace_Pre = "pre";
        /// <summary>
        /// The remaining keys are again non-CSS names, and of these only NameFormats lists options.
        /// </summary>
        public const string ItemCalendarItems = "item-calendar-items";
        public const string ItemChartSection = "item-chart-section";
        public const string ItemMapItems = "item-map-items";
        public const string ItemPeople = "item-people";
        public const string LopItems = "lop-items";
        /// <summary>
        /// Name format options are full, middle-initials and surname-only.
        /// </summary>
        public const string NameFormats = "name-formats";
        public const string NameFormats_Full = "full";
        public const string NameFormats_MiddleInitials = "middle-initials";
        public const string NameFormats_SurnameOnly = "surname-only";
        /// <summary>
        /// Five consecutive keys share the "pe-item-" prefix, three of them under
        /// "pe-item-tag-set-".
        /// </summary>
        public const string PeItemLinksList = "pe-item-links-list";
        public const string PeItemSilhouettes = "pe-item-silhouettes";
        public const string PeItemTagSetCardItems = "pe-item-tag-set-card-items";
        public const string PeItemTagSetColumns = "pe-item-tag-set-columns";
        public const string PeItemTagSetPanelOptions = "pe-item-tag-set-panel-options";
        /// <summary>
        /// user-styles and wizard-lop-options close the list, sorted by name like the keys above.
        /// </summary>
        public const string UserStyles = "user-styles";
        public const string WizardLopOptions = "wizard-lop-options";
    }
}
