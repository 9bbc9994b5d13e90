/*
 * Builds a one-line build note from "build.*" properties. It can hold a message, a date, a time, a
 * database name and a person count, each added only when its flag is on. The result is exposed as
 * Information.
 */
#region using
using System;
using System.IO;
using System.Text;

using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Text;
#endregion

namespace GedSite;

	class BuildInformation
	{
		private readonly OutputContext _oc;
		private readonly PropertyFile _file;
		private readonly StringBuilder _sb;


		public string Information { get ; private set ; }



		public BuildInformation ( OutputContext outputContext )
			{
			_oc = outputContext;
			_file = outputContext.PropertiesContext.File;
			// When the build note is disabled, Information is empty and _sb is never created. The
			// Add helpers are not reached on that path.
			if ( ! _file.GetValueBoolean ( "build.enabled" , false ))
				{
				Information = string.Empty;
				return;
				}

			_sb = new ();
			AddPropertyText ( "build.message" );
			if ( _file.GetValueBoolean ( "build.inc-date" , false ))
				{
				AddDate ( DateTime.Now , "build.date-prefix" );
				// The time is added only when the date is also included, so "build.inc-time" alone
				// adds nothing.
				if ( _file.GetValueBoolean ( "build.inc-time" , false ))
					{
					AddTime ( DateTime.Now , "build.time-prefix" );
					}
				}
			if ( _file! is not null )
				{
				if ( _file.GetValueBoolean ( "build.inc-db" , false ))
					{
					AddPropertyText ( "build.db-prefix" );
					// Only the database's file name is kept, without folder or extension; for
					// example, "family.ged" gives "family".
					_sb.AppendWithDelimiter ( ' ' , Path.GetFileNameWithoutExtension ( _file.GetValueString ( "database.database" )));
					}
				}
			if ( _file.GetValueBoolean ( "build.inc-count" , false ))
				{
				// The count is formatted with "N0", so 12345 becomes "12,345" in an English
				// culture, and the suffix text follows it.
				_sb.Append("; ");
				_sb.Append(outputContext.PersonCount.ToString("N0"));
				AddPropertyText ( "build.count-suffix" );
				}
			Information = _sb.ToString();
			}


		private void AddDate ( DateTime date , string prefixKey )
			{
			AddPropertyText ( prefixKey );
			// The date is formatted through GenDateRange with the site's person-entry date format,
			// so it looks like the dates on the site's pages.
			string formatted = new GenDateRange( date ).Format ( _oc.DateFormats.PersonEntryDate , _oc.Date1FormatInformation , _oc.Date2FormatInformation );
			_sb.AppendWithDelimiter( ' ' , formatted );
			}


		private void AddTime ( DateTime date , string prefixKey )
			{
			AddPropertyText ( prefixKey );
			_sb.AppendWithDelimiter ( ' ' , date.ToString( "t" , _oc.SiteCulture ));
			}


		private void AddPropertyText ( string key )
			{
			_sb.AppendWithDelimiter ( ' ' , _file.GetValueString(key));
			}
	}
