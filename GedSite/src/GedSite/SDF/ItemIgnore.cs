using System;
using System.Xml;

using GedSite.Common;

using CalnoVia.Properties;

using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// SdfUserItemConverter to ignore an item
	/// </summary>
	internal sealed class  ItemIgnore : IUserItemConverter
	{
		private string _message;

		/// <summary>Create ItemIgnore</summary>
		public ItemIgnore( string message )
		{
			_message = message;
		}

		/// <summary>Convert a ui-item to a GS comment</summary>
		/// <param name="pc">the GS ofoject being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		public XmlElement Convert( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// The "ignore" element holds only the message; nothing from the ui-item is copied.
			XmlElement element = owner.CreateElement( "ignore" );
			element.AppendChild( owner.CreateTextNode( _message ) );
			return element;
		}
	}
}
