/*
 * Converts an icon-description item into an item-text element whose text is a single HTML table
 * row. The first cell holds icon markup and the second holds the description after ConvertText.
 * The item type picks the markup: a button with a CSS class derived from the title for "Button
 * Image", an img tag for "Image", and empty for anything else.
 */
using System;
using System.Xml;

using GedSite.Common;

using CalnoVia.Properties;

using CalnoVia.Xml;

namespace GedSite.SDF
{
	/// <summary>
	/// SdfUserItemConverter to convert "icon-description" items
	/// </summary>
	internal sealed class ItemIconDescription : IUserItemConverter
	{
		private SdfConverter _sdfConverter;

		/// <summary>
		/// Create ItemIconDescription
		/// </summary>
		public ItemIconDescription( SdfConverter sdfConverter )
		{
			_sdfConverter = sdfConverter;
		}

		/// <summary>
		/// Determine if converting this item creates a Row
		/// </summary>
		public bool CreatesTableRow { get { return true; } }

		/// <summary>Convert a ui-item to GS properties</summary>
		/// <param name="pc">the GS ofoject being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		public XmlElement Convert( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string type = ssElement.GetChildValue( "type", "" );
			string title = ssElement.GetChildValue( "title", "" );
			string enabled = ssElement.GetChildValue( "enabled", "" );
			string description = ssElement.GetChildValue( "description", "" );
			// Only the description goes through ConvertText. The title is used as-is both as the
			// item title and as the icon name.
			description = _sdfConverter.ConvertText( description );

			string html = this.GetImageHtml( type, title );
			// A "Previous" button with the description "Back" produces <tr><td><button
			// class="iconlegend iconprev"></button></td><td>Back</td></tr>.
			string text = $"<tr><td>{html}</td><td>{description}</td></tr>";

			// create the item element
			PropertyElement itemElement = new( owner, "item-text",
										new PropertyElement( owner, "item.title", title )
									,	new PropertyElement( owner, "item.enabled", enabled )
									,	new PropertyElement( owner, "item.text", text )
				);

			return itemElement.Element;
		}

		private static string GetButtonImageHtml( string buttonName )
		{
			return "<button class=\"iconlegend " + GetClassFromName( buttonName ) + "\"></button>";
		}

		/// <summary>
		/// Lower-cases the name before matching, so "Fast Forward" gives "iconffwd". Names not
		/// listed return their lower-cased form, so "Zoom" gives "zoom".
		/// </summary>
		private static string GetClassFromName( string buttonName )
		{
			string s;
			switch( buttonName.ToLower() )
			{
				case "previous":
					s = "iconprev";
					break;
				case "next":
					s = "iconnext";
					break;
				case "up":
					s = "iconup";
					break;
				case "down":
					s = "icondown";
					break;
				case "fast rewind":
					s = "iconfrev";
					break;
				case "fast forward":
					s = "iconffwd";
					break;
				case "play":
					s = "iconplay";
					break;
				case "pause":
					s = "iconpause";
					break;
				case "left":
					s = "iconleft";
					break;
				case "right":
					s = "iconright";
					break;
				case "stop":
					s = "iconstop";
					break;
				case "record":
					s = "iconrecord";
					break;
				case "close extended":
					s = "iconclosex";
					break;
				case "close":
					s = "iconclose";
					break;
				case "plus":
					s = "iconplus";
					break;
				case "minus":
					s = "iconminus";
					break;
				case "open":
					s = "iconopen";
					break;
				case "link":
					s = "iconlink";
					break;
				case "list open":
					s = "iconlistopen";
					break;
				case "list close":
					s = "iconlistclose";
					break;
				default:
					s = buttonName.ToLower();
					break;
			}
			return s;
		}

		/// <summary>
		/// The "Image" case calls the one-argument static overload below, chosen by the argument
		/// count.
		/// </summary>
		private string GetImageHtml( string type, string title )
		{
			string s;
			switch( type )
			{
				case "Button Image":
					s = GetButtonImageHtml( title );
					break;
				case "Image":
					s = GetImageHtml( title );
					break;
				default:
					s = String.Empty;
					break;
			}
			return s;
		}

		private static string GetImageHtml( string filename )
		{
			// Logs a warning for every Image icon converted, because the generated path assumes a
			// .png file in the st folder.
			SdfConverter.Log.Warn( "Verify the file extension and Output (-o) folder subfolder for the Icon Description item " + filename );
			// A title of "home" produces <img alt="" src="../st/home.png">.
			return "<img alt=\"\" src=\"../st/" + filename + ".png\">";
		}
	}
}
