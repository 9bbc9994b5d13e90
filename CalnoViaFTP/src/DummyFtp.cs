using System;
using System.Collections.Generic;
using System.Text;
using Chilkat;

namespace CalnoVia.FTP
{
	/// <summary>
	/// Implements IFtp using Chilkat for testing purposes 
	/// without actually changing or adding any files or directories on the server.
	/// </summary>
	public sealed class DummyFtp : IFtp
	{
		/// <summary>
		/// Chunk size kept in line with ChilkatFtp; the dummy never uploads, so it is not used.
		/// </summary>
		private const int kLargeFileChunckSize = 2097152; // bytes == 2 mb

		private Ftp2 ftp;
		private string hostName;
		private string currentRemoteDirectory;
		private StringBuilder clientSb;

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public DummyFtp()
		{
			this.clientSb = new StringBuilder();
			// create the Chilkat FTP object.
			this.LogWriteLine( "Creating Chilkat.Ftp2 control" );
			this.ftp = new Ftp2();

			// Unlocks through the Ftp2 object, and the result is written to the client log whether
			// or not it worked.
			bool success = ftp.UnlockComponent( "CHILKAT_UNLOCK_CODE_PLACEHOLDER" );
			this.LogFtpResponse( success ); // report any errors

			this.ftp.KeepSessionLog = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the client log, including the replies and errors of the FTP component.
		/// </summary>
		public string ClientLog => clientSb.ToString();

		#endregion

		#region IFtp implementation
		#region Public methods

		/// <summary>
		/// Creates the specified directory on the remote server
		/// </summary>
		public bool CreateDirectory( string remoteDirectoryPath )
		{
			// Reads and changes directories on the real server; only uploads and removals are
			// pretended.
			if( this.ftp.ChangeRemoteDir( remoteDirectoryPath ) )
			{
				// the directory already exists, so change to it and assume the job 
				// is done
				this.currentRemoteDirectory = remoteDirectoryPath;
				return true;
			}
			// create the directory
			this.LogWriteLine( "Creating remote directory '{0}'", remoteDirectoryPath );
			bool folderCreated = ftp.CreateRemoteDir( remoteDirectoryPath );
			this.LogFtpResponse( folderCreated );

			if( folderCreated && ftp.ChangeRemoteDir( remoteDirectoryPath ) ) this.currentRemoteDirectory = remoteDirectoryPath;

			return folderCreated;
		}

		/// <summary>
		/// Gets a list of names of items within the current remote directory.
		/// </summary>
		public List<FtpItem> DirectoryContents()
		{
			this.LogWriteLine( "Getting directory contents of {0}", this.currentRemoteDirectory );

			this.ftp.PreferNlst = true;

			List<FtpItem> names;
			int dirCount = ftp.GetDirCount();
			// Logged as a success whatever the count, because GetDirCount gives no separate
			// failure flag here.
			this.LogFtpResponse( true );
			if( dirCount > 0 )
			{
				names = new List<FtpItem>( dirCount );
				for( int d = 0; d < dirCount; ++d )
				{
					string itemName = ftp.GetFilename( d );
					FtpItem.ItemType type = ftp.GetIsDirectory( d ) ? FtpItem.ItemType.Directory : FtpItem.ItemType.File;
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

			string curDir = ftp.GetCurrentRemoteDir();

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
			bool success = ftp.GetFile( remoteFileName, localFilePath );
			this.LogFtpResponse( success );
			return success;
		}

		/// <summary>
		/// Determines whether the socket is connected.
		/// </summary>
		public bool IsConnected => this.ftp.IsConnected;

		private void LogFtpResponse( bool result )
		{
			if( !result )
				this.clientSb.AppendLine( ftp.LastErrorText );
			else
				this.clientSb.AppendLine( ftp.LastReply );
		}

		/// <summary>
		/// Logs into the specified remote host using the specified user name and password.
		/// </summary>
		public bool Login( string hostName, string userName, string password )
		{
			this.LogWriteLine( "Logging in to '{0}' as '{1}'", hostName, userName );
			this.hostName = hostName;
			this.ftp.Hostname = hostName;
			this.ftp.Username = userName;
			this.ftp.Password = password;
			// Connects without setting AuthTls or Ssl, so the component defaults decide the
			// security.
			bool success = ftp.Connect();
			this.LogFtpResponse( success );
			if( success )
				this.currentRemoteDirectory = this.GetCurrentDirectory();

			return success;
		}

		/// <summary>
		/// Logs out of the FTP server.
		/// </summary>
		public bool Logout()
		{
			if( this.ftp.IsConnected )
			{
				this.LogWriteLine( "Disconnecting from {0}", this.hostName );
				bool success = ftp.Disconnect();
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
			this.clientSb.Append( "* " ).AppendFormat( message, args ).AppendLine();
		}

		/// <summary>
		/// Writes the specified text to the Ftp object event log.
		/// </summary>
		public void LogWrite( string message, params object[] args )
		{
			this.clientSb.Append( "* " ).AppendFormat( message, args );
		}

		/// <summary>
		/// Pretends to upload the specified local file to the specified remote file name.
		/// </summary>
		public bool PutFile( string localFilePath, string remoteFileName )
		{
			this.LogWriteLine( "Uploading '{0}' (dummy)", remoteFileName );

			// Always reports success without touching the file, so callers go on as if the upload
			// happened.
			return true; // dummy so pretend it always worked
		}

		/// <summary>
		/// Pretends to remove the remote directory at the specified path; only checks
		/// that the directory can be entered.
		/// </summary>
		public bool RemoveDirectory( string remoteFolderPath )
		{
			this.LogWriteLine( "Removing folder '{0}' (dummy)", remoteFolderPath );

			// Checks that the folder can be entered and the starting directory reached again, so a
			// missing folder still reports failure; this is not logged.
			string startDirectory = this.ftp.GetCurrentRemoteDir();
			bool success = this.ftp.ChangeRemoteDir( remoteFolderPath );
			if( success ) success = this.ftp.ChangeRemoteDir( startDirectory ); // back to the starting directory
			return success;
		}

		/// <summary>
		/// Pretends to remove the remote file at the specified path.
		/// </summary>
		public bool RemoveFile( string remoteFileName )
		{
			this.LogWriteLine( "Removing file '{0}' (dummy)", remoteFileName );

			// Always reports success, so callers go on as if the file were gone.
			return true; // dummy so pretend it always worked
		}

		/// <summary>
		/// Gets the session log of the FTP component.
		/// </summary>
		public string SessionLog => ftp.SessionLog;

		/// <summary>
		/// Sets the current remote directory.
		/// </summary>
		/// <param name="remoteDirectoryPath">The path of the directory to change into.</param>
		public bool SetCurrentDirectory( string remoteDirectoryPath )
		{
			this.LogWriteLine( "Changing remote directory to '{0}'", remoteDirectoryPath );

			bool success = this.ftp.ChangeRemoteDir( remoteDirectoryPath );
			this.LogFtpResponse( success );
			if( success ) this.currentRemoteDirectory = remoteDirectoryPath;
			return success;
		}

		#endregion
		#endregion
	}
}
