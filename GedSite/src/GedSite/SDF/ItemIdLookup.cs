/*
 * Converts an id-lookup source item into an item-id-lookup element with title, enabled, clear and
 * page-section properties. The element is returned directly, without adding a page.
 */
using System.Xml;

using GedSite.Common;

using CalnoVia.Properties;

using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// SdfUserItemConverter to convert "id-lookup" items
	/// </summary>
	internal sealed class ItemIdLookup : IUserItemConverter
	{
		/// <summary>Convert a ui-item to GS properties</summary>
		public XmlElement Convert( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string title = ssElement.GetChildValue( "title", "" );
			string enabled = ssElement.GetChildValue( "enabled", "" );
			string clear = ssElement.GetChildValue( "clear", "" );
			// Clear and page section are mapped with PropertyMaps.TransformEnumIndex. The label
			// and value lists here are the same ones the heading item uses.
			clear = PropertyMaps.TransformEnumIndex( clear, "Both:both:Left:left:Right:right:None:none" );
			string pageSection = ssElement.GetChildValue( "ps", "" );
			pageSection = PropertyMaps.TransformEnumIndex( pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer" );

			// create the item element
			PropertyElement itemElement = new( owner, "item-id-lookup",
										new PropertyElement( owner, "item.title", title )
										,	new PropertyElement( owner, "item.enabled", enabled )
										,	new PropertyElement( owner, "item.clear", clear )
										,	new PropertyElement( owner, "item.page-section", pageSection )
				);

			return itemElement.Element;
		}
	}
}
