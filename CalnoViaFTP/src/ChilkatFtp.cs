using System;
using System.Collections.Generic;
using System.Text;
using Chilkat;

namespace CalnoVia.FTP
{
	/// <summary>
	/// Implements IFtp using Chilkat.Ftp2.
	/// </summary>
	public sealed class ChilkatFtp : IFtp
	{
		/// <summary>
		/// Chunk size passed to LargeFileUpload: 2097152 bytes is 2 * 1024 * 1024, so a 5 MB file
		/// goes up in three chunks.
		/// </summary>
		private const int kLargeFileChunckSize = 2097152; // bytes == 2 mb

		private readonly Ftp2 _ftp;
		private string hostName;
		private string currentRemoteDirectory;
		private readonly StringBuilder _clientSb;
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public ChilkatFtp()
		{
			_clientSb = new StringBuilder();

			// create the Chilkat FTP object.
			LogWriteLine( "Creating Chilkat.Ftp2 control" );
			Global chiGlobal = new Global();
			// The unlock result is only recorded in the client log; the Ftp2 object below is
			// created either way.
			bool success = chiGlobal.UnlockBundle( "CHILKAT_UNLOCK_CODE_PLACEHOLDER" );

			_ftp = new Ftp2();
			// Keeps the session log so SessionLog can return the full exchange with the server.
			_ftp.KeepSessionLog = true;

			// report any errors	
			if( !success )
			{
				this._clientSb.AppendLine( chiGlobal.LastErrorText );
				// Leaves the constructor early only after the Ftp2 object exists, so later calls
				// never meet a null _ftp.
				return;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the client log, including the replies and errors of the FTP component.
		/// </summary>
		public string ClientLog => _clientSb.ToString();

		bool _tlsExplicit;

		/// <summary>
		/// Gets or sets whether to use TLS Explicit security 
		/// </summary>
		public bool TlsExplicit
		{
			get => _tlsExplicit;
			set => _tlsExplicit = value;
		}

		#endregion

		#region IFtp implementation
		#region Public methods

		/// <summary>
		/// Creates the specified directory on the remote server
		/// </summary>
		public bool CreateDirectory( string remoteDirectoryPath )
		{
			// A successful change of directory is taken as proof that the directory exists, so
			// nothing is created and only the tracked directory is updated.
			if( _ftp.ChangeRemoteDir( remoteDirectoryPath ) )
			{
				// the directory already exists, so change to it and assume the job 
				// is done
				this.currentRemoteDirectory = remoteDirectoryPath;
				return true;
			}
			// create the directory
			this.LogWriteLine( "Creating remote directory '{0}'", remoteDirectoryPath );
			bool folderCreated = _ftp.CreateRemoteDir( remoteDirectoryPath );
			this.LogFtpResponse( folderCreated );

			// The tracked directory changes only when both the create and the change succeed; the
			// result still reports only whether the create worked.
			if( folderCreated && _ftp.ChangeRemoteDir( remoteDirectoryPath ) ) this.currentRemoteDirectory = remoteDirectoryPath;

			return folderCreated;
		}

		/// <summary>
		/// Gets a list of names of items within the current remote directory.
		/// </summary>
		public List<FtpItem> DirectoryContents()
		{
			this.LogWriteLine( "Getting directory contents of {0}", this.currentRemoteDirectory );

			// Set on every call so the listing is always requested with NLST preferred.
			this._ftp.PreferNlst = true;

			List<FtpItem> names;
			int dirCount = _ftp.GetDirCount();
			// Logged as a success whatever the count, because GetDirCount gives no separate
			// failure flag here.
			this.LogFtpResponse( true );
			// An empty listing and a listing that yields no count both give an empty list, never
			// null.
			if( dirCount > 0 )
			{
				names = new List<FtpItem>( dirCount );
				for( int d = 0; d < dirCount; ++d )
				{
					string itemName = _ftp.GetFilename( d );
					FtpItem.ItemType type = _ftp.GetIsDirectory( d ) ? FtpItem.ItemType.Directory : FtpItem.ItemType.File;
					names.Add( new FtpItem( itemName, type ) );
				}
			}
			else
			{
				names = new List<FtpItem>();
			}

			return names;
		}

		/// <summary>
		/// Gets the current remote directory.
		/// </summary>
		public string GetCurrentDirectory()
		{
			this.LogWriteLine( "Getting remote directory" );

			string curDir = _ftp.GetCurrentRemoteDir();

			// An empty or null directory counts as a failure, and the error text is logged instead
			// of the reply.
			bool success = !String.IsNullOrEmpty( curDir );
			this.LogFtpResponse( success );
			if( success ) this.LogWriteLine( "Remote directory is '{0}'", curDir );
			return curDir;
		}

		/// <summary>
		/// Downloads the specified remote file and store it in the specified local file path.
		/// </summary>
		public bool GetFile( string localFilePath, string remoteFileName )
		{
			bool success = _ftp.GetFile( remoteFileName, localFilePath );
			this.LogFtpResponse( success );
			return success;
		}

		/// <summary>
		/// Determines whether the socket is connected.
		/// </summary>
		public bool IsConnected => _ftp.CheckConnection();

		/// <summary>
		/// On failure appends LastErrorText and on success LastReply, so each operation leaves one
		/// entry in the client log.
		/// </summary>
		private void LogFtpResponse( bool result )
		{
			if( !result )
				this._clientSb.AppendLine( _ftp.LastErrorText );
			else
				this._clientSb.AppendLine( _ftp.LastReply );
		}

		/// <summary>
		/// Logs into the specified remote host using the specified user name and password.
		/// </summary>
		public bool Login( string hostName, string userName, string password )
		{
			this.LogWriteLine( "Logging in to '{0}' as '{1}'", hostName, userName );
			this.hostName = hostName;

			_ftp.Hostname = hostName;
			_ftp.Username = userName;
			_ftp.Password = password;

			// Explicit TLS upgrades a plain connection with AUTH TLS; Ssl stays false in both
			// branches, so implicit SSL is never used.
			if( this.TlsExplicit )
			{
				_ftp.AuthTls = true;
				_ftp.Ssl = false;
			}
			else
			{
				_ftp.AuthTls = false;
				_ftp.Ssl = false;
			}

			bool success = _ftp.Connect();

			LogFtpResponse( success );

			if( success )
			{
				// Seeds the tracked directory from the server so DirectoryContents can log it
				// before any change of directory.
				this.currentRemoteDirectory = this.GetCurrentDirectory();
			}

			return success;
		}

		/// <summary>
		/// Logs out of the FTP server.
		/// </summary>
		public bool Logout()
		{
			// Logging out while not connected counts as success, so calling it twice is harmless.
			if( _ftp.IsConnected )
			{
				this.LogWriteLine( "Disconnecting from {0}", this.hostName );
				bool success = _ftp.Disconnect();
				this.LogFtpResponse( success );
				return success;
			}
			else
				return true;
		}

		/// <summary>
		/// Writes the specified text and newline to the Ftp object event log.
		/// </summary>
		public void LogWriteLine( string message, params object[] args )
		{
			// Each entry starts with "* " so client messages stand apart from the component
			// replies in the same log.
			this._clientSb.Append( "* " ).AppendFormat( message, args ).AppendLine();
		}

		/// <summary>
		/// Writes the specified text to the Ftp object event log.
		/// </summary>
		public void LogWrite( string message, params object[] args )
		{
			this._clientSb.Append( "* " ).AppendFormat( message, args );
		}

		/// <summary>
		/// Uploads the specified local file contents to the specified remote file name.
		/// </summary>
		public bool PutFile( string localFilePath, string remoteFileName )
		{
			this.LogWriteLine( "Uploading '{0}'", remoteFileName );
			bool success = _ftp.LargeFileUpload( localFilePath, remoteFileName, kLargeFileChunckSize );
			this.LogFtpResponse( success );
			return success;
		}

		/// <summary>
		/// Recursively removes the remote directory at the specified path.
		/// </summary>
		public bool RemoveDirectory( string remoteFolderPath )
		{
			this.LogWriteLine( "Removing directory '{0}'", remoteFolderPath );

			// DeleteTree works on the current remote directory, so the folder must be entered
			// first.
			string startDirectory = _ftp.GetCurrentRemoteDir();
			if( !this.SetCurrentDirectory( remoteFolderPath ) ) // move into the folder to remove
				return false;

			// remove the files first
			bool success = _ftp.DeleteTree();
			this.LogFtpResponse( success );
			if( !success ) return false;

			// move back to the starting directory
			if( !this.SetCurrentDirectory( startDirectory ) ) // move back to the starting directory
				return false;

			// remove the directory
			success = _ftp.RemoveRemoteDir( remoteFolderPath );
			this.LogFtpResponse( success );
			return success;
		}

		/// <summary>
		/// Removes the remote file at the specified path.
		/// </summary>
		public bool RemoveFile( string remoteFileName )
		{
			this.LogWriteLine( "Removing file '{0}'", remoteFileName );
			bool success = _ftp.DeleteRemoteFile( remoteFileName );
			this.LogFtpResponse( success );
			return success;
		}

		/// <summary>
		/// Gets the session log of the FTP component.
		/// </summary>
		public string SessionLog => _ftp.SessionLog;

		/// <summary>
		/// Sets the current remote directory.
		/// </summary>
		public bool SetCurrentDirectory( string remoteDirectoryPath )
		{
			this.LogWriteLine( "Changing remote directory to '{0}'", remoteDirectoryPath );
			bool success = _ftp.ChangeRemoteDir( remoteDirectoryPath );
			this.LogFtpResponse( success );
			if( success ) this.currentRemoteDirectory = remoteDirectoryPath;
			return success;
		}

		#endregion
		#endregion
	}
}
