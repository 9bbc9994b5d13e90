/*
 * Reads one map link service definition from an XML file and keeps its link settings for
 * PlaceLinks to use. It loads the file once in the constructor. The service name comes from the
 * file name. Each other setting comes from the first element with a given name anywhere in the
 * document. An element that is absent yields an empty string.
 */
using System;
using System.IO;
using System.Xml;

using CalnoVia.Xml;

namespace GedSite.Mapping
{
	internal sealed class MapLinkService
	{
		public string		ClassSuffix			{ get; }
		public string		GeoCodeHrefFormat	{ get; }
		public string		LatLongHrefFormat	{ get; }
		public string		LinkTarget			{ get; }
		public string		LinkText			{ get; }
		public string		Name				{ get; }

		public MapLinkService(string filePath)
		{
			XmlDocument doc = GetDocument(filePath);

			Name				= Path.GetFileNameWithoutExtension(filePath);
			GeoCodeHrefFormat	= GetHRef(doc, "geocode");
			LatLongHrefFormat	= GetHRef(doc, "latlong");
			LinkTarget			= GetText(doc, "link-target");
			LinkText			= GetText(doc, "link-text");

			// Lowercases the link text and strips its spaces to make a CSS class suffix, e.g. "Map
			// View" gives "mapview" and the class "gs-pl-mapview".
			ClassSuffix = LinkText.ToLower().Replace(" ", "");
		}

		private static string GetHRef(XmlDocument doc, string elementName)
		{
			// The "//" prefix matches the element at any depth, and only the first match is read;
			// a missing element gives an empty string.
			XmlElement? node = (XmlElement?)doc.SelectSingleNode("//" + elementName);

			return node?.GetAttributeValue("href", "") ?? string.Empty;
		}

		private static string GetText(XmlDocument doc, string elementName)
		{
			XmlElement? element = (XmlElement?)doc.SelectSingleNode("//" + elementName);

			return element?.InnerText ?? string.Empty;
		}


		private static XmlDocument GetDocument(string documentPath)
		{
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load(documentPath);
				return xmlDocument;
			}
			catch (Exception e)
			{
				// Any load or parse failure is rethrown as an ArgumentException that names the
				// path and keeps the cause.
				throw new ArgumentException("Invalid document or document path for MapLinkService, '" + documentPath + "'", e);
			}
		}
	}
}
