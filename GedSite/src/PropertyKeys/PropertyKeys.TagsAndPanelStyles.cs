using System.ComponentModel;

namespace PropertyKeys
{
	/// <summary>
	/// The Group key stores one of the Group_ values below. Each of those values appears in the
	/// list in the Group summary, so keep the list and the constants in step when adding or
	/// removing a group.
	/// </summary>
	internal static class TagType
	{
		/// <summary>
		/// Specifies the group that the tag type is in. Valid values: "default", "name", 
		/// "birth", "baptism", "marriage", "divorce", "death", "burial", "other".
		/// </summary>
		internal const string Group = "tag-type.group";
		
		/// <summary>
		/// These group values are stored as the value of the Group key, not used as keys. Each
		/// string must match, letter for letter, the name listed in the Group summary, or an
		/// existing group setting will no longer match.
		/// </summary>
		internal const string Group_Default = "default";
		
		/// <summary>
		/// This is a group value, stored under the Group key.
		/// </summary>
		internal const string Group_Name = "name";
		
		/// <summary>
		/// This is a group value, stored under the Group key.
		/// </summary>
		internal const string Group_Birth = "birth";
		
		/// <summary>
		/// This is a group value, stored under the Group key. It is declared here ahead of Baptism,
		/// Death and Burial, but the declaration order has no effect, because only the string is
		/// compared.
		/// </summary>
		internal const string Group_Marriage = "marriage";
		
		/// <summary>
		/// This is a group value, stored under the Group key.
		/// </summary>
		internal const string Group_Divorce = "divorce";
		
		/// <summary>
		/// This is a group value, stored under the Group key.
		/// </summary>
		internal const string Group_Other = "other";
		
		/// <summary>
		/// This is a group value, stored under the Group key.
		/// </summary>
		internal const string Group_Baptism = "baptism";
		
		/// <summary>
		/// This is a group value, stored under the Group key.
		/// </summary>
		internal const string Group_Death = "death";
		
		/// <summary>
		/// This is a group value, stored under the Group key.
		/// </summary>
		internal const string Group_Burial = "burial";
		
		/// <summary>
		/// Specifies the label of the tag type.
		/// </summary>
		internal const string Label = "tag-type.label";
		
		/// <summary>
		/// Specifies the name of the tag type.
		/// </summary>
		internal const string Name = "tag-type.name";
		
		/// <summary>
		/// Specifies the origin of this tag type.
		/// </summary>
		internal const string Origin = "tag-type.origin";
		
		/// <summary>
		/// Specifies the roles of the tag type.
		/// </summary>
		internal const string Roles = "tag-type.roles";
	}
	
	/// <summary>
	/// This holds the key for the collection of tag types. It is kept apart from TagType, whose
	/// keys describe a single tag type.
	/// </summary>
	internal static class TagTypes
	{
		/// <summary>
		/// The trailing underscore is needed because C# does not allow a member to share its
		/// enclosing type's name. The stored key is "tag-types.tag-types", and only the string
		/// value matters to saved settings.
		/// </summary>
		internal const string TagTypes_ = "tag-types.tag-types";
	}
	
	/// <summary>
	/// Keys for a tag type alias. An alias points at another tag type through SameAs instead of
	/// carrying its own group and label keys.
	/// </summary>
	internal static class TagTypeAlias
	{
		/// <summary>
		/// Specifies the tag type that this tag type alias is the same as.
		/// </summary>
		internal const string SameAs = "tag-type-alias.same-as";
	}
	
	/// <summary>
	/// Properties of objects
	/// </summary>
	internal static class Tags
	{
		/// <summary>
		/// This is a tag option that controls how ages are shown. Like every key in this file, its
		/// string is what is saved, so changing it leaves earlier saved values unread.
		/// </summary>
		internal const string ExpandAge = "tags.expand-age";
		
		/// <summary>
		/// This is a tag option for the case where a birth carries only a sort date. The words in
		/// the key are kept as written, "sortdate" included, because stored settings look it up by
		/// this exact string.
		/// </summary>
		internal const string OmitSortdateOnlyBirth = "tags.omit-sortdate-only-birth";
	}
	
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Narrative
	/// </summary>
	internal static class StylesPanelNarrative
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-panel-narrative.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-panel-narrative.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-panel-narrative.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-panel-narrative.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-panel-narrative.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-panel-narrative.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-panel-narrative.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-panel-narrative.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-panel-narrative.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-panel-narrative.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-panel-narrative.font-weight";
		
		/// <summary>
		/// Sets the line height
		/// </summary>
		internal const string LineHeight = "styles-panel-narrative.line-height";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-panel-narrative.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-panel-narrative.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-panel-narrative.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-panel-narrative.margin-top";
		
		/// <summary>
		/// Unlike its neighbours, this key names no single CSS property. It follows the same
		/// "&lt;group&gt;.&lt;name&gt;" pattern as the rest of the narrative panel keys.
		/// </summary>
		internal const string Other = "styles-panel-narrative.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-panel-narrative.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-panel-narrative.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-panel-narrative.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-panel-narrative.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-panel-narrative.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-panel-narrative.text-align";
		
		/// <summary>
		/// Indents the text indentation of a paragraph
		/// </summary>
		internal const string TextIndent = "styles-panel-narrative.text-indent";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Table
	/// </summary>
	internal static class StylesPanelTable
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-panel-table.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-panel-table.background-image";
		
		/// <summary>
		/// Sets whether table borders are collapsed
		/// </summary>
		internal const string BorderCollapse = "styles-panel-table.border-collapse";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-panel-table.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-panel-table.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-panel-table.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-panel-table.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-panel-table.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-panel-table.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-panel-table.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-panel-table.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-panel-table.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-panel-table.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-panel-table.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-panel-table.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-panel-table.margin-top";
		
		/// <summary>
		/// This is the table panel's "other" key. It follows the same pattern as the "other" key in
		/// every other style group.
		/// </summary>
		internal const string Other = "styles-panel-table.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-panel-table.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-panel-table.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-panel-table.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-panel-table.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-panel-table.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-panel-table.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: TableCell
	/// </summary>
	internal static class StylesPanelTableCell
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-panel-table-cell.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-panel-table-cell.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-panel-table-cell.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-panel-table-cell.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-panel-table-cell.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-panel-table-cell.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-panel-table-cell.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-panel-table-cell.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-panel-table-cell.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-panel-table-cell.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-panel-table-cell.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-panel-table-cell.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-panel-table-cell.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-panel-table-cell.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-panel-table-cell.margin-top";
		
		/// <summary>
		/// This is the table cell panel's "other" key. It is stored next to the named property keys
		/// of this group.
		/// </summary>
		internal const string Other = "styles-panel-table-cell.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-panel-table-cell.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-panel-table-cell.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-panel-table-cell.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-panel-table-cell.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-panel-table-cell.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-panel-table-cell.text-align";
		
		/// <summary>
		/// Adds deocration to text
		/// </summary>
		internal const string TextDecoration = "styles-panel-table-cell.text-decoration";
		
		/// <summary>
		/// Specifies the vertical alignment of content in a cell
		/// </summary>
		internal const string VerticalAlign = "styles-panel-table-cell.vertical-align";
	}
	
	/// <summary>
	/// The centred variant holds only a selector and a text alignment. Any other cell style is kept
	/// under StylesPanelTableCell.
	/// </summary>
	internal static class StylesPanelTableCellCentered
	{
		/// <summary>
		/// This selector is separate from the plain table cell selector, so the two groups are
		/// stored independently.
		/// </summary>
		internal const string Selector = "styles-panel-table-cell-centered.selector";
		
		/// <summary>
		/// The value is stored under the centred group's own prefix, not the table cell prefix.
		/// </summary>
		internal const string TextAlign = "styles-panel-table-cell-centered.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: TableHeading
	/// </summary>
	internal static class StylesPanelTableHeading
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-panel-table-heading.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-panel-table-heading.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-panel-table-heading.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-panel-table-heading.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-panel-table-heading.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-panel-table-heading.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-panel-table-heading.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-panel-table-heading.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-panel-table-heading.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-panel-table-heading.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-panel-table-heading.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-panel-table-heading.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-panel-table-heading.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-panel-table-heading.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-panel-table-heading.margin-top";
		
		/// <summary>
		/// This is the table heading panel's "other" key.
		/// </summary>
		internal const string Other = "styles-panel-table-heading.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-panel-table-heading.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-panel-table-heading.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-panel-table-heading.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-panel-table-heading.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-panel-table-heading.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-panel-table-heading.text-align";
		
		/// <summary>
		/// Adds deocration to text
		/// </summary>
		internal const string TextDecoration = "styles-panel-table-heading.text-decoration";
		
		/// <summary>
		/// Specifies the vertical alignment of content in a cell
		/// </summary>
		internal const string VerticalAlign = "styles-panel-table-heading.vertical-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: PeContainer
	/// </summary>
	internal static class StylesPeContainer
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-pe-container.background-color";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-pe-container.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-pe-container.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-pe-container.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-pe-container.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-container.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-container.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-container.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-container.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-container.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-pe-container.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-pe-container.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-pe-container.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-pe-container.margin-top";
		
		/// <summary>
		/// This is the person container's "other" key. This group has no background image key,
		/// unlike the panel groups.
		/// </summary>
		internal const string Other = "styles-pe-container.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-pe-container.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-pe-container.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-pe-container.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-pe-container.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-container.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-pe-container.text-align";
	}
	
	/// <summary>
	/// These keys are for the clearfix on the person container: clear, content and display, plus a
	/// selector. They have no colour, font or spacing keys.
	/// </summary>
	internal static class StylesPeContainerClearfix
	{
		/// <summary>
		/// Positions elements vertically into places that avoid floated elements
		/// </summary>
		internal const string Clear = "styles-pe-container-clearfix.clear";
		
		/// <summary>
		/// Generates content in a container
		/// </summary>
		internal const string Content = "styles-pe-container-clearfix.content";
		
		/// <summary>
		/// Specifies whether or not the element will be displayed, and how it will be displayed
		/// </summary>
		internal const string Display = "styles-pe-container-clearfix.display";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-container-clearfix.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: Gender
	/// </summary>
	internal static class StylesPeGender
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-gender.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-gender.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-gender.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-gender.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-gender.font-weight";
		
		/// <summary>
		/// This is the gender style's "other" key. The group has only text and font keys, with no
		/// box keys.
		/// </summary>
		internal const string Other = "styles-pe-gender.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-gender.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: Id
	/// </summary>
	internal static class StylesPeId
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-id.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-id.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-id.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-id.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-id.font-weight";
		
		/// <summary>
		/// This is the id style's "other" key.
		/// </summary>
		internal const string Other = "styles-pe-id.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-id.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: ItemLabel
	/// </summary>
	internal static class StylesPeItemLabel
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-item-label.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-item-label.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-item-label.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-item-label.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-item-label.font-weight";
		
		/// <summary>
		/// This is the item label's "other" key.
		/// </summary>
		internal const string Other = "styles-pe-item-label.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-item-label.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: ItemValue
	/// </summary>
	internal static class StylesPeItemValue
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-item-value.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-item-value.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-item-value.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-item-value.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-item-value.font-weight";
		
		/// <summary>
		/// This is the item value's "other" key.
		/// </summary>
		internal const string Other = "styles-pe-item-value.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-item-value.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: Lifespan
	/// </summary>
	internal static class StylesPeLifespan
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-lifespan.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-lifespan.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-lifespan.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-lifespan.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-lifespan.font-weight";
		
		/// <summary>
		/// This is the lifespan style's "other" key. It is kept apart from StylesPeOtherLifespan,
		/// which has its own prefix.
		/// </summary>
		internal const string Other = "styles-pe-lifespan.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-lifespan.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: List
	/// </summary>
	internal static class StylesPeList
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-pe-list.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-pe-list.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-pe-list.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-pe-list.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-pe-list.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-pe-list.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-list.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-list.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-list.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-list.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-list.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-pe-list.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-pe-list.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-pe-list.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-pe-list.margin-top";
		
		/// <summary>
		/// This is the person list's "other" key.
		/// </summary>
		internal const string Other = "styles-pe-list.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-pe-list.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-pe-list.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-pe-list.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-pe-list.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-list.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-pe-list.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: ListItem
	/// </summary>
	internal static class StylesPeListItem
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-pe-list-item.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-pe-list-item.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-pe-list-item.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-pe-list-item.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-pe-list-item.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-pe-list-item.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-list-item.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-list-item.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-list-item.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-list-item.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-list-item.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-pe-list-item.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-pe-list-item.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-pe-list-item.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-pe-list-item.margin-top";
		
		/// <summary>
		/// This is the person list item's "other" key.
		/// </summary>
		internal const string Other = "styles-pe-list-item.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-pe-list-item.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-pe-list-item.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-pe-list-item.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-pe-list-item.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-list-item.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-pe-list-item.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: Living
	/// </summary>
	internal static class StylesPeLiving
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-living.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-living.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-living.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-living.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-living.font-weight";
		
		/// <summary>
		/// This is the living person style's "other" key.
		/// </summary>
		internal const string Other = "styles-pe-living.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-living.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: OtherLifespan
	/// </summary>
	internal static class StylesPeOtherLifespan
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-other-lifespan.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-other-lifespan.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-other-lifespan.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-other-lifespan.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-other-lifespan.font-weight";
		
		/// <summary>
		/// This is the other-lifespan style's "other" key. Its prefix differs from
		/// StylesPeLifespan, so the two are stored separately.
		/// </summary>
		internal const string Other = "styles-pe-other-lifespan.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-other-lifespan.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: Paragraph
	/// </summary>
	internal static class StylesPeParagraph
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-pe-paragraph.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-pe-paragraph.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-pe-paragraph.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-pe-paragraph.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-pe-paragraph.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-pe-paragraph.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-paragraph.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-paragraph.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-paragraph.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-paragraph.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-paragraph.font-weight";
		
		/// <summary>
		/// Sets the line height
		/// </summary>
		internal const string LineHeight = "styles-pe-paragraph.line-height";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-pe-paragraph.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-pe-paragraph.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-pe-paragraph.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-pe-paragraph.margin-top";
		
		/// <summary>
		/// This is the person paragraph's "other" key.
		/// </summary>
		internal const string Other = "styles-pe-paragraph.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-pe-paragraph.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-pe-paragraph.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-pe-paragraph.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-pe-paragraph.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-paragraph.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-pe-paragraph.text-align";
		
		/// <summary>
		/// Indents the text indentation of a paragraph
		/// </summary>
		internal const string TextIndent = "styles-pe-paragraph.text-indent";
	}
	
	/// <summary>
	/// These keys cover the paragraph indent: display, width and a selector. The group is stored
	/// apart from StylesPeParagraph and its TextIndent key.
	/// </summary>
	internal static class StylesPeParagraphIndent
	{
		/// <summary>
		/// Specifies whether or not the element will be displayed, and how it will be displayed
		/// </summary>
		internal const string Display = "styles-pe-paragraph-indent.display";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-paragraph-indent.selector";
		
		/// <summary>
		/// Sets the width
		/// </summary>
		internal const string Width = "styles-pe-paragraph-indent.width";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: PersonPrefix
	/// </summary>
	internal static class StylesPePersonPrefix
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-pe-person-prefix.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-pe-person-prefix.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-pe-person-prefix.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-pe-person-prefix.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-pe-person-prefix.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-pe-person-prefix.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-person-prefix.color";
		
		/// <summary>
		/// Specifies whether or not the element will be displayed, and how it will be displayed
		/// </summary>
		internal const string Display = "styles-pe-person-prefix.display";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-person-prefix.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-person-prefix.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-person-prefix.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-person-prefix.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-pe-person-prefix.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-pe-person-prefix.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-pe-person-prefix.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-pe-person-prefix.margin-top";
		
		/// <summary>
		/// Sets the minimum height
		/// </summary>
		internal const string MinHeight = "styles-pe-person-prefix.min-height";
		
		/// <summary>
		/// Sets the minimum width
		/// </summary>
		internal const string MinWidth = "styles-pe-person-prefix.min-width";
		
		/// <summary>
		/// This is the person prefix's "other" key. This group alone has the min-height and
		/// min-width keys.
		/// </summary>
		internal const string Other = "styles-pe-person-prefix.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-pe-person-prefix.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-pe-person-prefix.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-pe-person-prefix.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-pe-person-prefix.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-person-prefix.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-pe-person-prefix.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Pe: SubjectName
	/// </summary>
	internal static class StylesPeSubjectName
	{
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-pe-subject-name.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-pe-subject-name.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-pe-subject-name.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-pe-subject-name.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-pe-subject-name.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-pe-subject-name.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-pe-subject-name.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-pe-subject-name.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-pe-subject-name.margin-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-pe-subject-name.selector";
		
		/// <summary>
		/// Adds deocration to text
		/// </summary>
		internal const string TextDecoration = "styles-pe-subject-name.text-decoration";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: PlaceLink
	/// </summary>
	internal static class StylesPlaceLink
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-place-link.background-color";
		
		/// <summary>
		/// Sets the border radius
		/// </summary>
		internal const string BorderRadius = "styles-place-link.border-radius";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-place-link.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-place-link.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-place-link.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-place-link.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-place-link.font-weight";
		
		/// <summary>
		/// Sets the height
		/// </summary>
		internal const string Height = "styles-place-link.height";
		
		/// <summary>
		/// Sets the line height
		/// </summary>
		internal const string LineHeight = "styles-place-link.line-height";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-place-link.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-place-link.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-place-link.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-place-link.margin-top";
		
		/// <summary>
		/// This is the place link's "other" key. Its hover styles are kept in StylesPlaceLinkHover
		/// under a separate prefix.
		/// </summary>
		internal const string Other = "styles-place-link.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-place-link.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-place-link.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-place-link.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-place-link.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-place-link.selector";
		
		/// <summary>
		/// Adds deocration to text
		/// </summary>
		internal const string TextDecoration = "styles-place-link.text-decoration";
		
		/// <summary>
		/// Sets the width
		/// </summary>
		internal const string Width = "styles-place-link.width";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: PlaceLink: Hover
	/// </summary>
	internal static class StylesPlaceLinkHover
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-place-link-hover.background-color";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-place-link-hover.color";
		
		/// <summary>
		/// This is the place link hover's "other" key. The group holds only colours, text
		/// decoration and a selector.
		/// </summary>
		internal const string Other = "styles-place-link-hover.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-place-link-hover.selector";
		
		/// <summary>
		/// Adds deocration to text
		/// </summary>
		internal const string TextDecoration = "styles-place-link-hover.text-decoration";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Sidebar
	/// </summary>
	internal static class StylesSidebar
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-sidebar.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-sidebar.background-image";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-sidebar.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-sidebar.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-sidebar.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-sidebar.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-sidebar.font-weight";
		
		/// <summary>
		/// This is the sidebar's "other" key. The sidebar has padding keys but no margin or border
		/// keys.
		/// </summary>
		internal const string Other = "styles-sidebar.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-sidebar.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-sidebar.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-sidebar.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-sidebar.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-sidebar.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-sidebar.text-align";
		
		/// <summary>
		/// Adds deocration to text
		/// </summary>
		internal const string TextDecoration = "styles-sidebar.text-decoration";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: SiteTitle
	/// </summary>
	internal static class StylesSiteTitle
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-site-title.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-site-title.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-site-title.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-site-title.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-site-title.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-site-title.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-site-title.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-site-title.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-site-title.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-site-title.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-site-title.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-site-title.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-site-title.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-site-title.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-site-title.margin-top";
		
		/// <summary>
		/// This is the site title's "other" key.
		/// </summary>
		internal const string Other = "styles-site-title.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-site-title.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-site-title.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-site-title.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-site-title.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-site-title.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-site-title.text-align";
		
		/// <summary>
		/// Adds deocration to text
		/// </summary>
		internal const string TextDecoration = "styles-site-title.text-decoration";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Slideshow: Caption
	/// </summary>
	internal static class StylesSlideshowCaption
	{
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-slideshow-caption.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-slideshow-caption.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-slideshow-caption.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-slideshow-caption.font-weight";
		
		/// <summary>
		/// This is the slideshow caption's "other" key.
		/// </summary>
		internal const string Other = "styles-slideshow-caption.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-slideshow-caption.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-slideshow-caption.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Slideshow: Container
	/// </summary>
	internal static class StylesSlideshowContainer
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-slideshow-container.background-color";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-slideshow-container.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-slideshow-container.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-slideshow-container.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-slideshow-container.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-slideshow-container.color";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-slideshow-container.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-slideshow-container.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-slideshow-container.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-slideshow-container.margin-top";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-slideshow-container.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-slideshow-container.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-slideshow-container.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-slideshow-container.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-slideshow-container.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Slideshow: Title
	/// </summary>
	internal static class StylesSlideshowTitle
	{
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-slideshow-title.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-slideshow-title.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-slideshow-title.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-slideshow-title.font-weight";
		
		/// <summary>
		/// This is the slideshow title's "other" key. The container group has no "other" key.
		/// </summary>
		internal const string Other = "styles-slideshow-title.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-slideshow-title.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-slideshow-title.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: SourceList
	/// </summary>
	internal static class StylesSourceList
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-source-list.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-source-list.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-source-list.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-source-list.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-source-list.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-source-list.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-source-list.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-source-list.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-source-list.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-source-list.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-source-list.font-weight";
		
		/// <summary>
		/// Set the list style type
		/// </summary>
		internal const string ListStyleType = "styles-source-list.list-style-type";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-source-list.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-source-list.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-source-list.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-source-list.margin-top";
		
		/// <summary>
		/// This is the source list's "other" key.
		/// </summary>
		internal const string Other = "styles-source-list.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-source-list.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-source-list.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-source-list.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-source-list.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-source-list.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-source-list.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: SourceListItem
	/// </summary>
	internal static class StylesSourceListItem
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-source-list-item.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-source-list-item.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-source-list-item.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-source-list-item.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-source-list-item.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-source-list-item.box-shadow";
		
		/// <summary>
		/// Positions elements vertically into places that avoid floated elements
		/// </summary>
		internal const string Clear = "styles-source-list-item.clear";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-source-list-item.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-source-list-item.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-source-list-item.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-source-list-item.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-source-list-item.font-weight";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-source-list-item.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-source-list-item.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-source-list-item.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-source-list-item.margin-top";
		
		/// <summary>
		/// This is the source list item's "other" key.
		/// </summary>
		internal const string Other = "styles-source-list-item.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-source-list-item.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-source-list-item.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-source-list-item.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-source-list-item.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-source-list-item.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-source-list-item.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: SourceTarget
	/// </summary>
	internal static class StylesSourceTarget
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-source-target.background-color";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-source-target.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-source-target.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-source-target.border-width";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-source-target.color";
		
		/// <summary>
		/// This is the source target's "other" key.
		/// </summary>
		internal const string Other = "styles-source-target.other";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-source-target.selector";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: Sup
	/// </summary>
	internal static class StylesSup
	{
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-sup.font-size";
		
		/// <summary>
		/// Sets the height
		/// </summary>
		internal const string Height = "styles-sup.height";
		
		/// <summary>
		/// Sets the line height
		/// </summary>
		internal const string LineHeight = "styles-sup.line-height";
		
		/// <summary>
		/// Sets the padding amount
		/// </summary>
		internal const string Padding = "styles-sup.padding";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-sup.selector";
		
		/// <summary>
		/// Specifies the vertical alignment of an element
		/// </summary>
		internal const string VerticalAlign = "styles-sup.vertical-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: SurnameList
	/// </summary>
	internal static class StylesSurnameList
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-surname-list.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-surname-list.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-surname-list.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-surname-list.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-surname-list.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-surname-list.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-surname-list.color";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-surname-list.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-surname-list.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-surname-list.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-surname-list.font-weight";
		
		/// <summary>
		/// Sets the line height
		/// </summary>
		internal const string LineHeight = "styles-surname-list.line-height";
		
		/// <summary>
		/// Set the list style type
		/// </summary>
		internal const string ListStyleType = "styles-surname-list.list-style-type";
		
		/// <summary>
		/// Sets the bottom margin
		/// </summary>
		internal const string MarginBottom = "styles-surname-list.margin-bottom";
		
		/// <summary>
		/// Sets the left margin
		/// </summary>
		internal const string MarginLeft = "styles-surname-list.margin-left";
		
		/// <summary>
		/// Sets the right margin
		/// </summary>
		internal const string MarginRight = "styles-surname-list.margin-right";
		
		/// <summary>
		/// Sets the top margin
		/// </summary>
		internal const string MarginTop = "styles-surname-list.margin-top";
		
		/// <summary>
		/// This is the surname list's "other" key.
		/// </summary>
		internal const string Other = "styles-surname-list.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-surname-list.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-surname-list.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-surname-list.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-surname-list.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-surname-list.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-surname-list.text-align";
	}
	
	/// <summary>
	/// Files: Tree: Www: Sys: Styles: SurnameListNames
	/// </summary>
	internal static class StylesSurnameListNames
	{
		/// <summary>
		/// Set the background color of an element
		/// </summary>
		internal const string BackgroundColor = "styles-surname-list-names.background-color";
		
		/// <summary>
		/// Set the background image of an element
		/// </summary>
		internal const string BackgroundImage = "styles-surname-list-names.background-image";
		
		/// <summary>
		/// Shorthand property for the border-color properties
		/// </summary>
		internal const string BorderColor = "styles-surname-list-names.border-color";
		
		/// <summary>
		/// Shorthand property for the border-style properties
		/// </summary>
		internal const string BorderStyle = "styles-surname-list-names.border-style";
		
		/// <summary>
		/// Shorthand property for the border-width properties
		/// </summary>
		internal const string BorderWidth = "styles-surname-list-names.border-width";
		
		/// <summary>
		/// Attaches one or more shadows to an element.
		/// </summary>
		internal const string BoxShadow = "styles-surname-list-names.box-shadow";
		
		/// <summary>
		/// Set the color of the text
		/// </summary>
		internal const string Color = "styles-surname-list-names.color";
		
		/// <summary>
		/// Specifies whether or not the element will be displayed, and how it will be displayed
		/// </summary>
		internal const string Display = "styles-surname-list-names.display";
		
		/// <summary>
		/// Specifies the font family for text
		/// </summary>
		internal const string FontFamily = "styles-surname-list-names.font-family";
		
		/// <summary>
		/// Set the font sizse of text
		/// </summary>
		internal const string FontSize = "styles-surname-list-names.font-size";
		
		/// <summary>
		/// Specifies the font style for text
		/// </summary>
		internal const string FontStyle = "styles-surname-list-names.font-style";
		
		/// <summary>
		/// Set the font weight of text
		/// </summary>
		internal const string FontWeight = "styles-surname-list-names.font-weight";
		
		/// <summary>
		/// This is the surname list names' "other" key.
		/// </summary>
		internal const string Other = "styles-surname-list-names.other";
		
		/// <summary>
		/// Sets the bottom padding
		/// </summary>
		internal const string PaddingBottom = "styles-surname-list-names.padding-bottom";
		
		/// <summary>
		/// Sets the left padding
		/// </summary>
		internal const string PaddingLeft = "styles-surname-list-names.padding-left";
		
		/// <summary>
		/// Sets the right padding
		/// </summary>
		internal const string PaddingRight = "styles-surname-list-names.padding-right";
		
		/// <summary>
		/// Sets the top padding
		/// </summary>
		internal const string PaddingTop = "styles-surname-list-names.padding-top";
		
		/// <summary>
		/// Specifies the css defintion to use
		/// </summary>
		internal const string Selector = "styles-surname-list-names.selector";
		
		/// <summary>
		/// Sets the text alignment in a container
		/// </summary>
		internal const string TextAlign = "styles-surname-list-names.text-align";
	}
	
	/// <summary>
	/// Theme keys: one for the generated site and one for the navigation menu. They are stored
	/// separately, so the two can name different themes.
	/// </summary>
	internal static class Theme
	{
		/// <summary>
		/// Specifies the name of the theme to use for the html website.
		/// </summary>
		internal const string Theme_ = "theme.theme";
		
		/// <summary>
		/// Specifies the name of the theme to use for the navigation menu.
		/// </summary>
		internal const string Menu = "theme.menu";
	}
}
