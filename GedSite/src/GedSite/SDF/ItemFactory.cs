/*
 * Picks the IUserItemConverter for one source item element. The type comes from the "t" attribute,
 * or the element name when that attribute is empty, and the subtype comes from "st". A switch
 * creates a new converter, passing the SdfConverter, the subtype or the input folder path where a
 * converter needs them. A successful lookup returns true and increments ItemsCreated. An unknown
 * type, an unknown chart subtype, or "events" on an element other than cal-item or map-item leaves
 * the converter null and returns false.
 */
using System;
using System.Xml;

using GedSite.Common;

using CalnoVia.Text;

namespace GedSite.SDF
{
	/// <summary>
	/// SDF User Item Converter factory
	/// </summary>
	///
	/// <seealso cref="IUserItemConverter" />
	///
	/// <seealso cref="FlagFilterConverter" />
	/// <seealso cref="ItemBoxDescChart" />
	/// <seealso cref="ItemBoxPedChart" />
	/// <seealso cref="ItemCalendar" />
	/// <seealso cref="ItemCalendarEvents" />
	/// <seealso cref="ItemCustomIndex" />
	/// <seealso cref="ItemDnaMember" />
	/// <seealso cref="ItemExhibitGallery" />
	/// <seealso cref="ItemHeading" />
	/// <seealso cref="ItemIconDescription" />
	/// <seealso cref="ItemIdLookup" />
	/// <seealso cref="ItemImageGallery" />
	/// <seealso cref="ItemIndDescChart" />
	/// <seealso cref="ItemIndPedChart" />
	/// <seealso cref="ItemLink" />
	/// <seealso cref="ItemListType" />
	/// <seealso cref="ItemLinkPerson" />
	/// <seealso cref="ItemLoP" />
	/// <seealso cref="ItemLoPPersonField" />
	/// <seealso cref="ItemMap" />
	/// <seealso cref="ItemMapEvents" />
	/// <seealso cref="ItemMultRelChart" />
	/// <seealso cref="ItemPage" />
	/// <seealso cref="ItemPedigreeLink" />
	/// <seealso cref="ItemPersonSection" />
	/// <seealso cref="ItemPicture" />
	/// <seealso cref="ItemSearch" />
	/// <seealso cref="ItemSlideshow" />
	/// <seealso cref="ItemTableRow" />
	/// <seealso cref="ItemTagGroup" />
	/// <seealso cref="ItemText" />
	///
	internal sealed class ItemFactory
	{
		/// <summary>
		/// Counts successful lookups over the factory's lifetime. A place index lookup decrements
		/// before the shared increment, so it leaves the count unchanged.
		/// </summary>
		public int ItemsCreated { get; private set; }

#pragma warning disable IDE1006 // Naming Styles (ignore constant naming conventions)

		private const string kUiCalendar = "Calendar";
		private const string kUiChart = "Chart";
		private const string kUiCustomIndex = "Custom Index";
		private const string kUiExhibitGallery = "Exhibit Gallery";
		private const string kUiHeading = "Heading";
		private const string kUiIconDescription = "Icon Description";
		private const string kUiIdLookup = "ID Lookup";
		private const string kUiImageGallery = "Image Gallery";
		private const string kUiLink = "Link";
		private const string kUiListType = "List Type";
		private const string kUiLoP = "LoP";
		private const string kUILocked = "Locked";
		private const string kUiMap = "Map";
		private const string kUiPedigreeLink = "Pedigree Link";
		private const string kUiPersonLink = "Person Link";
		private const string kPePersonSection = "Person Section";
		private const string kUiPicture = "Picture";
		private const string kUiPlaceIndex = "Place Index";
		private const string kUiSearch = "Search";
		private const string kUiSlideshow = "SlideShow";
		private const string kUiSubPage = "SubPage";
		private const string kUiTableRow = "Row";
		private const string kPeTagGroup = "Tag Group";
		private const string kUiText = "Text";

		private const string kSubItemDnaMember = "dna-member";
		private const string kSubItemEvents = "events";
		private const string kSubItemPersonField = "person-field";

		private const string kSubTypeBoxDesc = "Descendant";
		private const string kSubTypeBoxPedComp = "Pedigree (Comp)";
		private const string kSubTypeBoxPedPaged = "Pedigree (Paged)";
		private const string kSubTypeBoxPedWide = "Pedigree (Wide)";
		private const string kSubTypeBoxRelationship = "Relationship";
		private const string kSubTypeIndDesc = "Indented Descendant";
		private const string kSubTypeIndPed = "Indented Pedigree";
		private const string kSubTypeMultRel = "MultRel";

#pragma warning restore IDE1006 // Naming Styles (ignore constant naming conventions)

		/// <summary>Try to create a converter of a the specified type</summary>
		public bool TryGetConverter( XmlElement item, out IUserItemConverter converter, SdfConverter sdfConverter )
		{
			// prefer the "t" attribute
			string type = item.GetAttribute( "t" );
			// Falling back to the element name lets child elements such as dna-member or
			// person-field, which may carry no "t", match the lower-case constants. Top-level
			// items match the UI labels.
			if( type.IsNullOrEmpty() )
			{
				type = item.Name;
			}

			// XmlElement.GetAttribute returns an empty string when the attribute is absent, so
			// subType is never null here.
			string subType = item.GetAttribute( "st" );

			// The out parameter must be assigned on every path. Any case that matches nothing
			// keeps this null, which becomes the false result below.
			converter = null;
			switch( type )
			{
				// The same "events" type maps to different converters depending on the element
				// that carries it.
				case kSubItemEvents:
					if( item.Name.Equals( "cal-item" ) )
						converter = new ItemCalendarEvents();
					else if( item.Name.Equals( "map-item" ) )
						converter = new ItemMapEvents();
					break;
				case kSubItemDnaMember:
					converter = new ItemDnaMember();
					break;
				case kSubItemPersonField:
					converter = new ItemLoPPersonField();
					break;
				case kUiCalendar:
					converter = new ItemCalendar( sdfConverter );
					break;
				case kUiChart:
					// Only the listed chart subtypes produce a converter. An empty or unknown "st"
					// leaves the converter null, so the whole lookup fails.
					switch( subType )
					{
						case kSubTypeBoxDesc:
							converter = new ItemBoxDescChart( sdfConverter );
							break;
						case kSubTypeBoxPedComp:
						case kSubTypeBoxPedWide:
						case kSubTypeBoxPedPaged:
							// The three pedigree variants share one converter class and receive
							// the subtype so it can tell them apart.
							converter = new ItemBoxPedChart( sdfConverter, subType );
							break;
						case kSubTypeMultRel:
							converter = new ItemMultRelChart( sdfConverter );
							break;
						case kSubTypeIndDesc:
							converter = new ItemIndDescChart( sdfConverter );
							break;
						case kSubTypeIndPed:
							converter = new ItemIndPedChart( sdfConverter );
							break;
						case kSubTypeBoxRelationship:
							converter = new ItemBoxRelationship( sdfConverter );
							break;
					}
					break;
				case kUiCustomIndex:
					// The raw subtype is passed on. ItemCustomIndex treats anything other than its
					// recent and events codes as a filtered index.
					converter = new ItemCustomIndex( sdfConverter, subType );
					break;
				case kUiExhibitGallery:
					converter = new ItemExhibitGallery();
					break;
				case kUiHeading:
					converter = new ItemHeading( sdfConverter );
					break;
				case kUiIconDescription:
					converter = new ItemIconDescription( sdfConverter );
					break;
				case kUiIdLookup:
					converter = new ItemIdLookup();
					break;
				case kUiLoP:
					converter = new ItemLoP();
					break;
				case kUiImageGallery:
					converter = new ItemImageGallery( sdfConverter );
					break;
				case kUiLink:
					converter = new ItemLink( sdfConverter );
					break;
				case kUiListType:
					converter = new ItemListType();
					break;
				case kUiPersonLink:
					converter = new ItemLinkPerson( sdfConverter );
					break;
				case kPePersonSection:
					converter = new ItemPersonSection( sdfConverter, subType );
					break;
				case kUiMap:
					converter = new ItemMap( sdfConverter );
					break;
				case kUiPedigreeLink:
					converter = new ItemPedigreeLink( sdfConverter );
					break;
				case kUiPicture:
					// Picture is given only the input folder path, not the converter itself.
					converter = new ItemPicture( sdfConverter.SsInputFolderPath );
					break;
				case kUiPlaceIndex:
					// Returns a converter that emits an "ignore" element carrying this message
					// instead of real properties.
					converter = new ItemIgnore( "GedSite does not implement a place index" );
					// This cancels the increment at the end of the method, so ignored place
					// indexes are not counted as created items.
					ItemsCreated--;
					break;
				case kUiSearch:
					converter = new ItemSearch();
					break;
				case kUiSlideshow:
					converter = new ItemSlideshow( sdfConverter );
					break;
				case kUiSubPage:
					converter = new ItemPage( sdfConverter );
					break;
				case kUiTableRow:
					converter = new ItemTableRow( sdfConverter );
					break;
				case kPeTagGroup:
					converter = new ItemTagGroup();
					break;
				case kUiText:
					converter = new ItemText( sdfConverter );
					break;
			}

			// Success means only that some case assigned a converter.
			bool retVal = converter != null;
			if( retVal )
				ItemsCreated++;
			return retVal;
		}
	}
}
