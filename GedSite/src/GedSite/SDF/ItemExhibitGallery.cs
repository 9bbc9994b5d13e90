/*
 * Turns an exhibit-gallery source item into an item-exhibit-gallery property element. It reads the
 * title, menu, sort order, paging and box and thumbnail sizes from the source element's children
 * and builds the element from them. It then appends the record-type flags, an optional text filter
 * and the flag filter as further children, so those three calls need the finished element. The
 * element is returned as is, without the AddPageForItem step some other converters take.
 */
using System.Xml;

using GedSite.Common;

using CalnoVia.Properties;

using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// SdfUserItemConverter to convert "exhibit-gallery" items
	/// </summary>
	internal sealed class ItemExhibitGallery : IUserItemConverter
	{
		/// <summary>Convert a ui-item to GS properties</summary>
		public XmlElement Convert( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string title = ssElement.GetChildValue( "title", "" );
			string enabled = ssElement.GetChildValue( "enabled", "" );
			string urlString = ssElement.GetChildValue( "url", "" );
			string menu = ssElement.GetChildValue( "menu", "" );
			// The raw menu text is mapped through PropertyMaps.TransformEnum with the label and
			// value list shown, falling back to the empty string passed as the last argument.
			menu = PropertyMaps.TransformEnum( menu, "Top:top:Top, Bottom:top-bottom:MenuBar:menubar:MenuBar, Bottom:menubar-bottom:SideBar:sidemenu:SideBar, Bottom:sidemenu-bottom:Bottom:bottom:SubMenu:none:None:none", "" );
			// Sort order defaults to "None" rather than the empty string, so a missing child is
			// mapped like an explicit "None".
			string sortOrder = ssElement.GetChildValue( "sort-order", "None" );
			sortOrder = PropertyMaps.TransformEnum( sortOrder, "None:none:Exhibit Topic:short-title", "" );
			// 60 is passed as the fallback for a missing per-page value.
			int perPage = ssElement.GetChildValueInt( "per-page", 60 );
			// Each size has its own fallback. Box height uses 200 and the other three use 100, and
			// GetDimension applies the fallback for empty, unparseable or non-positive input.
			int boxWidth = GetDimension( ssElement.GetChildValue( "box-width", "" ), 100 );
			int boxHeight = GetDimension( ssElement.GetChildValue( "box-height", "" ), 200 );
			int thumbWidth = GetDimension( ssElement.GetChildValue( "thumb-width", "" ), 100 );
			int thumbHeight = GetDimension( ssElement.GetChildValue( "thumb-height", "" ), 100 );

			// create the item element
			XmlElement itemElement = new PropertyElement( owner, "item-exhibit-gallery",
										new PropertyElement( owner, "item.title", title )
									,	new PropertyElement( owner, "item.enabled", enabled )
									,	new PropertyElement( owner, "item.filename", urlString )
									,	new PropertyElement( owner, "item.menu", menu )
									,	new PropertyElement( owner, "item-gallery-header.sort-sequence", sortOrder )
									,	new PropertyElement( owner, "item-gallery-header.items-per-page", perPage )
									,	new PropertyElement( owner, "item-gallery-header.box-height", boxHeight )
									,	new PropertyElement( owner, "item-gallery-header.box-width", boxWidth )
									,	new PropertyElement( owner, "item-gallery-header.thumb-width", thumbWidth )
									,	new PropertyElement( owner, "item-gallery-header.thumb-height", thumbHeight )
				).Element;

			// These run in this order, so the record-type flags come before any text-filter
			// properties, and the flag filter comes last among the element's children.
			SetRecordTypes( ssElement, itemElement );
			SetExhibitFilter( ssElement, itemElement );
			FlagFilterConverter.AddFilter( ssElement, itemElement );

			return itemElement;
		}

		/// <summary>
		/// Strips every "px" and the surrounding blanks, then parses. " 120px " becomes "120" and
		/// gives 120. "0px" parses to 0 and fails the positive test, and "abc" fails the parse, so
		/// both return defaultValue.
		/// </summary>
		private static int GetDimension( string value, int defaultValue )
		{
			value = value.Replace( "px", "" ).Trim();
			return int.TryParse( value, out int dimension ) && dimension > 0
				? dimension
				: defaultValue;
		}

		/// <summary>
		/// Adds an operator property and a filter-text property for one exhibit text field. Nothing
		/// is appended when text-field is "none" or any value not listed.
		/// </summary>
		private static void SetExhibitFilter( XmlElement ssElement, XmlElement gsElement )
		{
			XmlDocument owner = gsElement.OwnerDocument;
			string textField = ssElement.GetChildValue( "text-field", "" );
			string textOperator = ssElement.GetChildValue( "text-operator", "" );
			// The operator is mapped before the field is checked, so it is computed even when the
			// switch returns without writing anything.
			textOperator = PropertyMaps.TransformEnum( textOperator, "Contains:contains:Does Not Contain:not-contains:Equals:equals:Does Not Equal:not-equals:Is Empty:empty:Is Not Empty:not-empty", "" );
			string textContains = ssElement.GetChildValue( "text-contains", "" );

			string gsTextField;
			switch( textField )
			{
				case "none":
					return;
				case "Caption":
					gsTextField = "caption";
					break;
				case "Description":
					gsTextField = "note";
					break;
				case "Filename":
					gsTextField = "filename";
					break;
				case "Topic":
					gsTextField = "short-title";
					break;
				default:
					return;
			}

			// Property names are built from the mapped field. "Description" maps to "note", which
			// gives item-gallery-exhibits.note-operator and
			// item-gallery-exhibits.note-filter-text.
			gsElement.AppendChild( new PropertyElement( owner, "item-gallery-exhibits." + gsTextField + "-operator", textOperator ) );
			gsElement.AppendChild( new PropertyElement( owner, "item-gallery-exhibits." + gsTextField + "-filter-text", textContains ) );
		}

		/// <summary>
		/// Writes five parent-type flags. "All" sets every flag to "1", each single type sets only
		/// its own flag, and any other value, including empty, leaves all five at "0". The string
		/// comparisons are case-sensitive.
		/// </summary>
		private static void SetRecordTypes( XmlElement ssElement, XmlElement gsElement )
		{
			XmlDocument owner = gsElement.OwnerDocument;

			string recordType = ssElement.GetChildValue( "record-type", "" );
			gsElement.AppendChild( new PropertyElement( owner, "item-gallery-exhibits.parent-person", recordType.Equals( "All" ) || recordType.Equals( "Person" ) ? "1" : "0" ) );
			// The source value "Event" sets the parent-tag flag.
			gsElement.AppendChild( new PropertyElement( owner, "item-gallery-exhibits.parent-tag", recordType.Equals( "All" ) || recordType.Equals( "Event" ) ? "1" : "0" ) );
			gsElement.AppendChild( new PropertyElement( owner, "item-gallery-exhibits.parent-source", recordType.Equals( "All" ) || recordType.Equals( "Source" ) ? "1" : "0" ) );
			gsElement.AppendChild( new PropertyElement( owner, "item-gallery-exhibits.parent-citation", recordType.Equals( "All" ) || recordType.Equals( "Citation" ) ? "1" : "0" ) );
			gsElement.AppendChild( new PropertyElement( owner, "item-gallery-exhibits.parent-place", recordType.Equals( "All" ) || recordType.Equals( "Place" ) ? "1" : "0" ) );
		}
	}
}
