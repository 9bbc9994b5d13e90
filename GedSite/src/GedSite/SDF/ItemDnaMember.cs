using System.Xml;

using GedSite.Common;

using CalnoVia.Properties;

using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// SdfUserItemConverter to convert "dna-member" items
	/// </summary>
	internal sealed class ItemDnaMember : IUserItemConverter
	{
		/// <summary>Convert a ui-item to GS properties</summary>
		/// <param name="pc">the GS object being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		/// <returns>the new GS element</returns>
		public XmlElement Convert( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			// Only the ID and title are copied; this item has no enabled flag and no page of its
			// own, and gsParent is unused.
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string title = ssElement.GetChildValue( "title", "" );
			string subjectId = ssElement.GetChildValue( "subjectid", "" );

			// create the item element
			PropertyElement itemElement = new( owner, "item-person",
										new PropertyElement( owner, "item.id", subjectId )
										,	new PropertyElement( owner, "item.title", title )
				);

			// The bare element is returned without a page, unlike the custom index items.
			return itemElement.Element;
		}
	}
}
