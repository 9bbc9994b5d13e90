/*
 * Declares the operations the FTP classes share: login and logout, remote directory navigation and
 * listing, file transfer and removal, and two text logs.
 */
using System.Collections.Generic;

namespace CalnoVia.FTP
{
	/// <summary>
	/// IFtp is implemented by FTP objects
	/// </summary>
	public interface IFtp
	{
        string ClientLog { get; }
        string SessionLog { get; }
        bool IsConnected { get; }
		bool Login( string hostName, string userName, string password );
		bool Logout();
		void LogWrite( string text, params object[] args );
		void LogWriteLine( string text, params object[] args );
		/// <summary>
		/// Both file methods take the local path first and the remote name second.
		/// </summary>
		bool GetFile( string localFilePath, string remoteFileName );
		bool PutFile( string localFilePath, string remoteFileName );
		bool RemoveDirectory( string remoteFolderPath );
		bool RemoveFile( string remoteFileName );
		string GetCurrentDirectory();
		bool CreateDirectory( string remoteDirectoryPath );
		bool SetCurrentDirectory( string remoteDirectoryPath );
		/// <summary>
		/// Lists the current remote directory; an empty listing gives an empty list.
		/// </summary>
		List<FtpItem> DirectoryContents();
	}
}
