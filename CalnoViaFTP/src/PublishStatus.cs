using System;
using System.Xml;
using System.IO;
using CalnoVia.Xml;
using CalnoVia.Text;

namespace CalnoVia.FTP
{
	/// <summary>
	/// PublishStatus is an XML file that tracks published files.
	/// </summary>
	/// <example>
	///  <folders>
	///    <folder n="X">
	///      <file n="Y" sz="z" dt="z" />
	///    </folder>
	///  </folders>
	/// </example>
	public sealed class PublishStatus
	{
		/// <summary>
		/// Suffix added to a name to form the status file name.
		/// </summary>
		public const string kStatusFileSuffix = "-files.xml";

		/// <summary>
		/// Use to track the status of published files
		/// </summary>
		private sealed class FileStatus
		{
			#region Constructors

			public FileStatus( int size, string date )
			{
				this.Size = size;
				this.Date = date;
			}

			#endregion

			/// <summary>
			/// Whole size in bytes, compared with the local file length to find a changed file.
			/// </summary>
			public int Size { get; private set; }

			/// <summary>
			/// Last write time in UTC in the sortable "s" format, compared as text.
			/// </summary>
			public string Date { get; private set; }
		}

		/// <summary>
		/// Indicates the result of the GetFileStatusCode() operation.
		/// </summary>
		public enum FileStatusCode
		{
			Unknown,
			UpToDate,
			NoStatusRecord,
			DifferentSize,
			DifferentDate
		}

		private const string kAttributeName = "n";
		private const string kAttributeSize = "sz";
		private const string kAttributeDate = "dt";

		private string targetFolderPath;
		private string statusFilePath;
		private XmlDocument statusDoc;

		/// <summary>
		/// Loads or creates a status document containing published files from the 
		/// specified file path.
		/// </summary>
		public void Load( string statusFilePath, string targetFolderPath, bool newFile = false )
		{
			this.statusFilePath = statusFilePath;
			this.targetFolderPath = targetFolderPath;

			this.statusDoc = new XmlDocument();
			// With newFile set, an existing file is ignored and an empty <folders/> root is
			// started; it is overwritten at the next Save.
			if( !newFile && File.Exists( statusFilePath ) )
			{
				this.statusDoc.Load( statusFilePath );
			}
			else
			{
				this.statusDoc.LoadXml( "<folders/>" );
			}
		}

		/// <summary>
		/// Saves the status document back to the path from whence it came.
		/// </summary>
		public void Save()
		{
			this.statusDoc.Save( this.statusFilePath );
		}

		/// <summary>
		/// Indicates whether the specified local file matches its published status record.
		/// </summary>
		public FileStatusCode GetFileStatusCode( string filePath )
		{
			// chop off base path and last file name
			string folderPath = filePath.Substring( targetFolderPath.Length + 1,
				filePath.Length - ( targetFolderPath.Length + 1 ) );

			// A file directly in the target folder gives an empty folder path, stored as a folder
			// named "".
			folderPath = Path.GetDirectoryName( folderPath );

			string fileName = Path.GetFileName( filePath );

			FileStatus fileRecord = this.GetFileStatusRecord( folderPath, fileName );
			if( fileRecord == null )
			{
				return FileStatusCode.NoStatusRecord;
			}

			var fileInfo = new FileInfo( filePath );
			// A missing record is checked first; size is compared before date, so a file that
			// differs in both reports DifferentSize.
			if( fileInfo.Length != fileRecord.Size )
			{
				return FileStatusCode.DifferentSize;
			}

			// Compares at whole-second accuracy, so a rewrite within the same second with the same
			// size counts as UpToDate.
			if( !fileInfo.LastWriteTimeUtc.ToString( "s" ).EqualsIgnoreCase( fileRecord.Date ) )
			{
				return FileStatusCode.DifferentDate;
			}

			return FileStatusCode.UpToDate;
		}

		private const string kFolderInDocumentQuery = "folders/folder[@n='{0}']";
		private const string kFileInDocumentQuery = "folders/folder[@n='{0}']/file[@n='{1}']";

		private FileStatus GetFileStatusRecord( string folderPath, string fileName )
		{
			// make names safe
			folderPath = GetSafeName( folderPath );
			fileName = GetSafeName( fileName );

			string xpath = string.Format( kFileInDocumentQuery, folderPath, fileName );
			var fileElement = (XmlElement)this.statusDoc.SelectSingleNode( xpath );
			if( fileElement != null )
			{
				// A missing or unreadable size reads as 0 and a missing date as "", both of which
				// mark a file as changed.
				int fileSize = fileElement.GetAttributeInteger( kAttributeSize, 0 );
				string fileDate = fileElement.GetAttributeValue( kAttributeDate, "" );
				return new FileStatus( fileSize, fileDate );
			}
			return null;
		}

		public void AddFileStatusRecord( string filePath )
		{
			// chop off base path and last file name
			string folderPath = filePath.Substring( targetFolderPath.Length + 1,
				filePath.Length - ( targetFolderPath.Length + 1 ) );

			folderPath = Path.GetDirectoryName( folderPath );

			string fileName = Path.GetFileName( filePath );

			this.AddFileStatusRecord( folderPath, fileName );
		}

		private const string kFileInFolderQuery = "file[@n='{0}']";

		public void AddFileStatusRecord( string folderPath, string fileName )
		{
			// make sure the folder element exists
			XmlElement folderElement = this.GetFolderElement( folderPath, true );

			// make safe names
			string safeFileName = GetSafeName( fileName );

			// remove any existing file element
			string xpath = string.Format( kFileInFolderQuery, safeFileName );
			// A file already present is replaced, so each folder holds at most one record per safe
			// name.
			XmlElement fileElement = folderElement.SelectSingleElement( xpath );
			if( fileElement != null )
				folderElement.RemoveChild( fileElement );

			// add the file entry
			var fileInfo = new FileInfo( Path.Combine( targetFolderPath, folderPath, fileName ) );
			string lastWriteTime = fileInfo.LastWriteTimeUtc.ToString( "s" );
			fileElement = this.statusDoc.CreateElement( "file" );
			fileElement.SetAttribute( kAttributeName, safeFileName );
			fileElement.SetAttribute( kAttributeSize, fileInfo.Length.ToString( "d" ) );
			fileElement.SetAttribute( kAttributeDate, lastWriteTime );

			folderElement.AppendChild( fileElement );
		}

		public void RemoveFileStatusRecord( string filePath )
		{
			// chop off base path and last file name
			string folderPath = filePath.Substring( targetFolderPath.Length + 1,
				filePath.Length - ( targetFolderPath.Length + 1 ) );

			folderPath = Path.GetDirectoryName( folderPath );

			string fileName = Path.GetFileName( filePath );

			this.RemoveFileStatusRecord( folderPath, fileName );
		}

		public void RemoveFileStatusRecord( string folderPath, string fileName )
		{
			// find the folder element, if it exists
			XmlElement folderElement = this.GetFolderElement( folderPath, false );
			// Removing from a folder with no record does nothing and creates no empty folder
			// element.
			if( folderElement == null ) return;

			fileName = GetSafeName( fileName );

			// remove any existing file element
			string xpath = string.Format( kFileInFolderQuery, fileName );
			XmlElement fileElement = folderElement.SelectSingleElement( xpath );
			if( fileElement != null )
				folderElement.RemoveChild( fileElement );
		}

		private XmlElement GetFolderElement( string folderPath, bool create )
		{
			// make safe names
			var folderElement = (XmlElement)this.statusDoc.SelectSingleNode( string.Format(
				kFolderInDocumentQuery, GetSafeName( folderPath ) ) );

			// Non-short-circuit '&'; both operands are plain bools so the result is the same as
			// '&&'.
			if( folderElement == null & create )
			{
				folderElement = statusDoc.CreateElement( "folder" );
				// The stored name is the safe name, so later lookups that apply GetSafeName match
				// it.
				folderElement.SetAttribute( kAttributeName, GetSafeName( folderPath ) );
				this.statusDoc.DocumentElement.AppendChild( folderElement );
			}

			return folderElement;
		}

		private static string GetSafeName( string name )
		{
			if( name.IndexOf( '\'' ) != -1 ) name = name.Replace( '\'', '-' );
			if( name.IndexOf( '"' ) != -1 ) name = name.Replace( '"', '-' );

			return name;
		}
	}
}
