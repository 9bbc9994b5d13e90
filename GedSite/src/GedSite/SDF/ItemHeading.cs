using System.Xml;

using GedSite.Common;

using CalnoVia.Properties;

using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// SdfUserItemConverter to convert "heading" items
	/// </summary>
	internal sealed class ItemHeading : IUserItemConverter
	{
		private SdfConverter _sdfConverter;

		/// <summary>
		/// Create ItemHeading
		/// </summary>
		public ItemHeading( SdfConverter sdfConverter )
		{
			_sdfConverter = sdfConverter;
		}

		/// <summary>Convert a ui-item to GS properties</summary>
		/// <param name="pc">the GS ofoject being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		public XmlElement Convert( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string title = ssElement.GetChildValue( "title", "" );
			string enabled = ssElement.GetChildValue( "enabled", "" );
			string level = ssElement.GetChildValue( "level", "" );
			string clear = ssElement.GetChildValue( "clear", "" );
			// TransformEnumIndex maps the label through the colon-separated pairs; the result goes
			// into item.clear.
			clear = PropertyMaps.TransformEnumIndex( clear, "Both:both:Left:left:Right:right:None:none" );
			string pageSection = ssElement.GetChildValue( "ps", "" );
			// The page section maps the source labels to the lower-case section names listed here.
			pageSection = PropertyMaps.TransformEnumIndex( pageSection, "Content:content:Sidebar:sidebar:Extra:extra:Header:header:Footer:footer" );
			string text = ssElement.GetChildValue( "text", "" );
			// Heading text goes through the converter's text conversion before it is stored.
			text = _sdfConverter.ConvertText( text );

			// create the item element
			PropertyElement itemElement = new( owner, "item-heading",
										new PropertyElement( owner, "item.title", title )
									,	new PropertyElement( owner, "item.enabled", enabled )
									,	new PropertyElement( owner, "item.heading-level", level )
									,	new PropertyElement( owner, "item.clear", clear )
									,	new PropertyElement( owner, "item.page-section", pageSection )
									,	new PropertyElement( owner, "item.text", text )
				);

			return itemElement.Element;
		}
	}
}
