using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;

using GedSite.Common;

using CalnoVia.Xml;

using CalnoVia.Properties;

using CalnoVia.Text;

namespace GedSite.SDF
{
	/// <summary>
	/// SdfUserItemConverter to convert "custom-index" items
	/// </summary>
	internal sealed class ItemCustomIndex : IUserItemConverter
	{
		/// <summary>
		/// Subtype codes arrive as strings from the "st" attribute, so they are compared as text;
		/// any unknown code falls through to the filtered index.
		/// </summary>
		private const string kSubTypeFiltered = "0";
		private const string kSubTypeRecent = "1";
		private const string kSubTypeEvents = "2";

#pragma warning disable IDE1006 // Naming Styles (ignore constant naming conventions)
		/// <summary>
		/// These labels are matched exactly against the "since-type" child text; a mismatch in case
		/// or spelling falls back to the fixed-date criteria.
		/// </summary>
		private const string kSinceTypeFixed = "Fixed Date";
		private const string kSinceTypeDays = "Number of Days";
		private const string kSinceTypeWeeks = "Number of Weeks";
		private const string kSinceTypeMonths = "Number of Months";
#pragma warning restore IDE1006 // Naming Styles (ignore constant naming conventions)

		private readonly SdfConverter _sdfConverter;
		private readonly string _subType;

		/// <summary>Create ItemCustomIndex</summary>
		public ItemCustomIndex( SdfConverter sdfConverter, string subType )
		{
			_sdfConverter = sdfConverter;
			_subType = subType;
		}

		/// <summary>Convert a ui-item to GS properties</summary>
		/// <param name="pc">the GS ofoject being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		public XmlElement Convert( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			// An empty or unrecognised subtype is treated the same as kSubTypeFiltered, so every
			// item gets some converter result.
			switch( _subType )
			{
				case kSubTypeRecent:
					return ConvertRecent( pc, gsParent, ssElement );
				case kSubTypeEvents:
					return ConvertEvents( pc, gsParent, ssElement );
				case kSubTypeFiltered:
				default:
					return ConvertFiltered( pc, gsParent, ssElement );
			}
		}

		/// <summary>Convert a ui-item to GS properties</summary>
		/// <param name="pc">the GS ofoject being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		public XmlElement ConvertRecent( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			// New elements must be created by the document that will hold them, so the owner comes
			// from the target properties file, not from the ui-item.
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string title = ssElement.GetChildValue( "title", "" );
			string enabled = ssElement.GetChildValue( "enabled", "" );

			// create the item element
			PropertyElement listTopElement = new( owner, "lop-items",
										new PropertyElement( owner, "lop-pi",
											new PropertyElement( owner, "panel.column-heading", "Last Edited" ),
											new PropertyElement( owner, "panel.show-column-heading", "0" ),
											new PropertyElement( owner, "lop-pi.field", "date-last-edited" )
										)
									,	new PropertyElement( owner, "lop-pi",
											new PropertyElement( owner, "panel.column-heading", "Name" ),
											new PropertyElement( owner, "panel.show-column-heading", "0" ),
											new PropertyElement( owner, "lop-pi.field", "name-reversed" )
										)
									,	new PropertyElement( owner, "lop-pi",
											new PropertyElement( owner, "panel.column-heading", "Lifespan" ),
											new PropertyElement( owner, "panel.show-column-heading", "0" ),
											new PropertyElement( owner, "lop-pi.field", "lifespan" )
										)
				);
			// The recent index sorts by last-edited date, which is why the date column is listed
			// first, ahead of name and lifespan.
			XmlElement itemElement = new PropertyElement( owner, "item-lop",
										new PropertyElement( owner, "item.title", title ),
										new PropertyElement( owner, "item.enabled", enabled ),
										new PropertyElement( owner, "item.people-sort", "by-last-edited" ),
										new PropertyElement( owner, "item.css-class", "second-site-custom-index" ),
										listTopElement
				).Element;

			// appent the filter criteria element
			itemElement.AppendChild( GetRecentCriteria( owner, ssElement ) );

			// AddPageForItem may return a different element than it was given, so the caller must
			// use the returned value.
			itemElement = _sdfConverter.AddPageForItem( ssElement, gsParent, itemElement, "pageset-userpage", title, enabled, string.Empty );
			return itemElement;
		}

		/// <summary>Get a criteria tree element for items modified since a date or period</summary>
		private static XmlElement GetRecentCriteria( XmlDocument owner, XmlElement ssElement )
		{
			string sinceType = ssElement.GetChildValue( "since-type", "" );
			string periods = ssElement.GetChildValue( "periods", "" );

			// Only the three period labels use "periods"; anything else, including an empty
			// since-type, reads the "since" date instead.
			switch( sinceType )
			{
				case kSinceTypeDays:
					return GetPeriodCriteria( owner, "days", periods );
				case kSinceTypeWeeks:
					return GetPeriodCriteria( owner, "weeks", periods );
				case kSinceTypeMonths:
					return GetPeriodCriteria( owner, "months", periods );
				case kSinceTypeFixed:
				default:
					string since = ssElement.GetChildValue( "since", "" );
					return GetFixedDateCriteria( owner, since );
			}
		}

		/// <summary>Get a criteria tree element for items modified since a specific date</summary>
		private static XmlElement GetFixedDateCriteria( XmlDocument owner, string since )
		{
#pragma warning disable IDE0017 // Simplify object initialization method seems clearer in this case
			// An unparseable or short date yields today, so a bad value becomes "edited after
			// yesterday".
			DateTime d = GetDate( since );
			// The operator is "after", so one day is subtracted to keep the start date itself
			// included; for example 03/15/2020 becomes "14 Mar 2020".
			d = d.AddDays( -1 );

			// The month name comes from the invariant culture, so it is the same on every
			// machine.
			string date = d.ToString( "dd MMM yyyy", CultureInfo.InvariantCulture );
#pragma warning restore IDE0017 // Simplify object initialization

			PropertyElement dateCriteriaElement = new( owner, "criteria-tree",
										new PropertyElement( owner, "criteria-person-last-edited"
											,	new PropertyElement( owner, "item.title", "Last Edited After " + date )
											,	new PropertyElement( owner, "criteria.date-operator", "after" )
											,	new PropertyElement( owner, "criteria.date-value1", date )
										)
				);
			return dateCriteriaElement.Element;
		}

		/// <summary>Convert a date string to DateTime struct</summary>
		private static DateTime GetDate( string dateString )
		{
			// Convert a string in the format MM/DD/YYYY to a date
			if( dateString == null || dateString.Length < 10 )
				return DateTime.Today;

#pragma warning disable IDE0017 // Simplify object initialization method seems clearer in this case
			// Fixed positions assume MM/DD/YYYY with one-character separators, for example
			// "03/15/2020" gives month 3, day 15, year 2020.
			// A failed parse leaves 0, which the check below turns into today.
			int month; int.TryParse( dateString.Substring( 0, 2 ), out month );
			int day; int.TryParse( dateString.Substring( 3, 2 ), out day );
			int year; int.TryParse( dateString.Substring( 6, 4 ), out year );
#pragma warning restore IDE0017 // Simplify object initialization

			// Only zero is rejected; a month above 12 or a day past the month's end still reaches
			// the DateTime constructor, which throws.
			return day > 0 && month > 0 && year > 0
				? new DateTime( year, month, day )
				: DateTime.Today;
		}

		/// <summary>Get a criteria tree element for items modified since a period</summary>
		private static XmlElement GetPeriodCriteria ( XmlDocument owner, string dateUnit, string count )
		{
#pragma warning disable IDE0017 // Simplify object initialization method seems clearer in this case
			// The count is passed through as text without checking, so an empty "periods" gives an
			// empty count and a title like "Last Edited Within  days".
			PropertyElement dateCriteriaElement = new( owner, "criteria-tree",
										new PropertyElement( owner, "criteria-person-last-edited"
											,	new PropertyElement( owner, "item.title", "Last Edited Within " + count + " " + dateUnit )
											,	new PropertyElement( owner, "criteria.date-operator", "recent" )
											,	new PropertyElement( owner, "criteria.date-count", count )
											,	new PropertyElement( owner, "criteria.date-unit", dateUnit )
										)
				);
#pragma warning restore IDE0017 // Simplify object initialization
			return dateCriteriaElement.Element;
		}

		/// <summary>Convert a ui-item to GS properties</summary>
		/// <param name="pc">the GS ofoject being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		public XmlElement ConvertFiltered( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string title = ssElement.GetChildValue( "title", "" );
			string enabled = ssElement.GetChildValue( "enabled", "" );
			string alphaIndexes = ssElement.GetChildValue( "group", "" );
			// A non-empty "group" value takes over as the list title while the page keeps the
			// original title.
			string lopTitle = !alphaIndexes.IsNullOrEmpty() ? alphaIndexes : title;

			// create the item element
			PropertyElement listTopElement = new( owner, "lop-items",
										new PropertyElement( owner, "lop-pi",
											new PropertyElement( owner, "panel.column-heading", "Name" ),
											new PropertyElement( owner, "panel.show-column-heading", "0" ),
											new PropertyElement( owner, "lop-pi.field", "name-reversed" )
										)
									,	new PropertyElement( owner, "lop-pi",
											new PropertyElement( owner, "panel.column-heading", "Lifespan" ),
											new PropertyElement( owner, "panel.show-column-heading", "0" ),
											new PropertyElement( owner, "lop-pi.field", "lifespan" )
										)
				);
			// Unlike the recent index this one sorts by name and has no last-edited column.
			XmlElement itemElement = new PropertyElement( owner, "item-lop",
										new PropertyElement( owner, "item.title", lopTitle ),
										new PropertyElement( owner, "item.enabled", enabled ),
										new PropertyElement( owner, "item.people-sort", "by-name" ),
										new PropertyElement( owner, "item.css-class", "second-site-custom-index" ),
										listTopElement
				).Element;

			// append the filter element
			FlagFilterConverter.AddFilter( ssElement, itemElement );

			// The page is titled with the original title even when the list title came from
			// "group".
			itemElement = _sdfConverter.AddPageForItem( ssElement, gsParent, itemElement, "pageset-userpage", title, enabled, string.Empty );
			return itemElement;
		}

		/// <summary>Convert a timeline item ui-item to GS properties</summary>
		/// <param name="pc">the GS ofoject being converted</param>
		/// <param name="gsParent">the GS parent element</param>
		/// <param name="ssElement">the ui-item element</param>
		[SuppressMessage( "Reliability", "CA2000:Dispose objects before losing scope" )]
		[SuppressMessage( "Style", "IDE0017:Simplify object initialization", Justification = "cleaner this way" )]
		private XmlElement ConvertEvents( PropertiesContext pc, XmlElement gsParent, XmlElement ssElement )
		{
			XmlDocument owner = pc.File.DocumentElement.OwnerDocument;

			// get the item properties
			string title = ssElement.GetChildValue( "title", "" );
			string enabled = ssElement.GetChildValue( "enabled", "" );
			string subjectid = ssElement.GetChildValue( "subjectid", "" );
			string exhibits = ssElement.GetChildValue( "exhibits", "" );

			// create the item element
			XmlElement itemElement = new PropertyElement( owner, "item-person-events",
										new PropertyElement( owner, "item.title", SdfConverter.FixTitle( title, subjectid ) )
										,	new PropertyElement( owner, "item.enabled", enabled )
										,	new PropertyElement( owner, "item.id", subjectid )
										,	new PropertyElement( owner, "item.include-citations", "0" )	// hardwire to 0 (don't include)
										,	new PropertyElement( owner, "item.include-exhibits", exhibits )
				).Element;

			// The subject ID is passed on so the created page is tied to that person; the other
			// index kinds pass an empty string.
			itemElement = _sdfConverter.AddPageForItem( ssElement, gsParent, itemElement, "pageset-userpage", title, enabled, subjectid );
			return itemElement;
		}
	}
}
